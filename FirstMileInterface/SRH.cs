/*
 * Unmanaged struct of counters, fixed byte buffers and raw pointers. It is embedded by value in
 * SalesOrderStatic, which is read through a pointer cast over host memory. Field order, types and
 * buffer sizes therefore decide that struct's layout, and any change must match the memory being
 * read.
 */
namespace FirstMileInterface
{
    internal struct SRH
    {
		/* Search Module Variables */
		public ushort ini;
		public ushort tot_keys;
		public ushort tot_srchkeys;
		public ushort boole;
		public ushort k_boole;
		public ushort k_type;
		public ushort k_size;
		public ushort k_modif;
		public ushort beg_set;
		public ushort mch_fldno;
		public ushort mch_multi_and;
		public ushort mch_kc;
		public ushort mch_l;
		public ushort mch_base;
		public ushort sav_lp;
		public ushort date_pmt;
		public ushort time_pmt;
		public ushort multicurr_pmt;
		public ushort page_pmt;
		public unsafe void *keyid;
		public ushort exclam_pmt;
		public ushort atsign_pmt;
		public unsafe fixed byte index_key[260];
		public unsafe fixed byte keys[52];
		public unsafe fixed byte key_modif[52];
		public unsafe fixed byte key_boole[52];
		public unsafe fixed byte tame_len[52];
		public unsafe fixed byte mch_good[32];
		public unsafe fixed byte keysize[52];
		public unsafe fixed byte searchkey[512];
		public ushort schkey_offset;
		public ushort mch_key_seg;
		public ushort fldno;
		public unsafe byte *ck_ptr;
		public unsafe byte *schkey;
		public unsafe byte *ptr;
		public unsafe byte *abptr;
		public unsafe byte *ck_key;
		public ushort key_mod;
		public ushort ck_addsize;
		public ushort flag;
		public ushort bump_key;
		public unsafe byte *st_test;
		public ushort mult;
		public short sh_test;
		public long lo_test;
		public long di_test;
		public ulong dma1_test;
		public ulong dma2_test;
		public ulong dma3_test;
		public ulong dma4_test;
		public ulong dma5_test;
		public GL gl_test;
		public unsafe byte *schkey_ptr;
		public unsafe byte *setkey_ptr;
		public unsafe fixed byte search_decm[40];

		/// <summary>
		/// Pins index_key and passes its address with a length to MemoryBuffer. The fixed block
		/// ends as the getter returns, so the address stays meaningful only while the struct itself
		/// does not move.
		/// </summary>
		public unsafe Belrelor.MemoryBuffer IndexKey
        {
			get
            {
				// The 260 passed here matches index_key's declared size, so the two must change
				// together.
				fixed (byte *ptr = this.index_key)
					return new Belrelor.MemoryBuffer(ptr, 260);
            }
        }
	}
}
