/*
 * Maps a sales-order block in host memory onto an unmanaged struct reached by raw pointer.
 * SosHolder casts an IntPtr to a SalesOrderStatic pointer. SalesOrderStatic declares the block
 * field by field, so its field order, types and fixed-buffer sizes must match that memory exactly.
 * Only two values are exposed: the soDMA number and a ManagedMMD built from the soMMD pointer.
 */
using System;

namespace FirstMileInterface
{
    internal struct SosHolder
    {
		private unsafe SalesOrderStatic* sos;
		/// <summary>
		/// Stores the pointer unchecked, so a zero IntPtr yields a null pointer. The holder neither
		/// copies the memory nor frees it.
		/// </summary>
		public unsafe SosHolder(IntPtr sos)
		{
			this.sos = (SalesOrderStatic*)sos.ToPointer();
		}
	}
    /// <summary>
    /// The host's sales-order prompt block. Nothing here reads its fields, so its layout is not
    /// given.
    /// </summary>
    internal struct SalesOrderPrompts
    {
    }
    internal struct SalesOrderStatic
    {
        public SalesOrderPrompts pmt;
        private ulong soDMA;
        private ulong cust_location;
        private unsafe void *soMMD;
        private GL Rargl;
        private GL Rtotgl;
        private GL Rincgl;
        private GL Rcustincgl;
        private GL Rcustargl;
        private long cust_discount;
        private long cust_bal;
        private long credit_limit;
        private long so_total;
        private ushort NumPrompts;
        /// <summary>
        /// plist and flist are inline arrays of 100 ushorts each, 200 bytes apiece, and they count
        /// toward the struct's size and every later field's offset.
        /// </summary>
        private unsafe fixed ushort plist[100];
        private unsafe fixed ushort flist[100];
        private ushort init;
        private ushort bad_inventory;
        private ushort bad_name;
        private ushort bad_account;
        private ushort stop_sono_update;
        private ushort altered;
        private ushort bad_field;
        private ushort memorize;
        private ushort savescreen;
        private ushort copyscreen;
        private ushort locked;
        private ushort screen_changed;
        private ushort load_defs;
        private ushort screen_date;
        private ushort in_quantity;
        private ushort limitsalesmanview;
        private ushort exception_discount;
        private ushort requires_PO;
        private ushort over_limit_msg;
        private ushort up_decimals;
        private ushort SalesTaxExempt;
        private unsafe fixed byte Sargl[40];
        private unsafe fixed byte Stotgl[40];
        private unsafe fixed byte Sincgl[40];
        private unsafe fixed byte Scustincgl[40];
        private unsafe fixed byte dateS[12];
        private unsafe fixed byte scr_static[20];
        private unsafe fixed byte header[100];
        private unsafe fixed byte price_code[10];
        private unsafe fixed byte taxable[2];
        private unsafe fixed byte exception_price[16];
        private unsafe fixed byte Scust_location[20];
        private unsafe fixed byte SalesAccountMask[20];
        private unsafe fixed byte DistrictCode[10];
        private unsafe fixed byte Scustargl[40];
        private double tax_rate;
        private double ar_tax_rate;
        private ulong last_time;
        /// <summary>
        /// SRH is embedded by value, so adding, removing or resizing any SRH field shifts cookie
        /// and changes the total size.
        /// </summary>
        private SRH sr;
        private ulong cookie;

        public ulong SalesOrderDMA
        {
            get
            {
                return this.soDMA;
            }
        }
        /// <summary>
        /// Builds a new ManagedMMD around the raw soMMD pointer on every read; nothing is cached.
        /// </summary>
        public unsafe Belrelor.ManagedMMD SalesOrderMMD
        {
            get
            {
                return new Belrelor.ManagedMMD(new IntPtr(this.soMMD));
            }
        }
    }
}
