/*
 * Wraps a native MMD_struct pointer in a value type and forwards each call to the static MMD
 * functions, narrowing int arguments to ushort or short first. The struct holds only that pointer,
 * so copies share one native record and equality compares pointers. GetMMD and MakeMMD hand back
 * raw IntPtr handles for the IntPtr constructor, and FreeMMD releases them; the struct never frees
 * its own pointer. Field reads either pass the fdget pointer to MMD helpers or dereference it as
 * fixed binary.
 */
using mmd;
using System;
using System.Runtime.InteropServices;

namespace Belrelor
{
    public struct ManagedMMD
    {
        /// <summary>
        /// Wraps a null pointer; compare with == to detect an unset handle before calling any
        /// method.
        /// </summary>
        public static ManagedMMD Empty;

        static ManagedMMD()
        {
            Empty = new ManagedMMD(IntPtr.Zero);
        }

        /// <summary>
        /// The only state; every copy of the struct aliases the same native record.
        /// </summary>
        unsafe MMD_struct* mmd;

        public unsafe ManagedMMD(IntPtr ptr)
        {
            this.mmd = (MMD_struct*)ptr.ToPointer();
        }

        internal unsafe ManagedMMD(MMD_struct* mmd)
        {
            this.mmd = mmd;
        }

        /// <summary>
        /// The casts truncate silently; index 70000 becomes 4464, so keep index and subindex within
        /// 0..65535.
        /// </summary>
        public unsafe ulong GetRelation(int index, int subindex)
        {
            return MMD.rlget(this.mmd, (ushort)index, (ushort)subindex);
        }

        public unsafe ulong GetRelation(int index)
        {
            return MMD.rlget(this.mmd, (ushort)index, 0);
        }

        /// <summary>
        /// The value is reinterpreted rather than range-checked; -1 reaches rlput as
        /// 18446744073709551615.
        /// </summary>
        public unsafe void PutRelation(int index, int subindex, long value)
        {
            MMD.rlput(this.mmd, (ushort)index, (ushort)subindex, (ulong)value);
        }

        public unsafe void PutRelation(int index, long value)
        {
            MMD.rlput(this.mmd, (ushort)index, 0, (ulong)value);
        }

        /// <summary>
        /// The field calls take a signed short index, unlike the ushort index used by the relation
        /// calls.
        /// </summary>
        public unsafe int SubfieldCount(int index)
        {
            return MMD.fdlin(this.mmd, (short)index);
        }

        /// <summary>
        /// Adds fdlin over every given index; counts 2 and 3 give 5, and no arguments give 0.
        /// </summary>
        public unsafe int MaxSubFieldCount(params int[] indices)
        {
            var count = 0;
            for (var i = 0;i < indices.Length; i++)
            {
                count += MMD.fdlin(this.mmd, (short)indices[i]);
            }
            return count;
        }

        public unsafe IntPtr GetFieldNative(int index, int subfield)
        {
            return (IntPtr)MMD.fdget(this.mmd, (short)index, (ushort)subfield);
        }

        /// <summary>
        /// The string is copied to unmanaged ANSI memory only for the fdput call and freed in
        /// finally even if fdput throws; s starts at Zero so nothing is freed when allocation
        /// itself fails.
        /// </summary>
        public unsafe void PutField(int index, int subfield, string value)
        {
            IntPtr s = IntPtr.Zero;
            try
            {
                s = Marshal.StringToHGlobalAnsi(value);
                MMD.fdput(this.mmd, (short)index, (ushort)subfield, s.ToPointer());
            }
            finally
            {
                if (s != IntPtr.Zero)
                    Marshal.FreeHGlobal(s);
            }
        }

        /// <summary>
        /// Copies exactly MMD.len bytes from the field pointer into a managed string.
        /// </summary>
        public unsafe string GetFieldString(int index, int subfield)
        {
            var s = MMD.fdget(this.mmd, (short)index, (ushort)subfield);
            var length = MMD.len(s);
            return new string((sbyte*)s, 0, (int)length);
        }

        /// <summary>
        /// Scans from subfield 0 to the first zero byte instead of using MMD.len, so the result
        /// covers every byte before that terminator.
        /// </summary>
        public unsafe string GetAllSubfieldsString(int index)
        {
            var first = (sbyte*)MMD.fdget(this.mmd, (short)index, (ushort)0);
            var current = first;
            while (*current != 0)
                current++;
            var length = (int)(current - first);
            return new string(first, 0, length);
        }

        /// <summary>
        /// Hands the field pointer to an MMD routine rather than dereferencing it, unlike the fixed
        /// variants below.
        /// </summary>
        public unsafe short GetField16(int index, int subfield)
        {
            return MMD.sbtos(MMD.fdget(this.mmd, (short)index, (ushort)subfield));
        }

        public unsafe int GetField32(int index, int subfield)
        {
            return MMD.sbtol(MMD.fdget(this.mmd, (short)index, (ushort)subfield));
        }

        public unsafe long GetField64(int index, int subfield)
        {
            return MMD.atoll((sbyte*)MMD.fdget(this.mmd, (short)index, (ushort)subfield));
        }

        public unsafe double GetFieldDouble(int index, int subfield)
        {
            return MMD.sbtof(MMD.fdget(this.mmd, (short)index, (ushort)subfield));
        }

        /// <summary>
        /// The negative subfield wraps as ushort: offset 0 gives -2, sent as 65534, and the
        /// returned pointer is read as a raw short.
        /// </summary>
        public unsafe short GetFixedField16(int index, int offset)
        {
            return *((short*)MMD.fdget(this.mmd, (short)index, (ushort)(-2 - offset)));
        }

        /// <summary>
        /// Same scheme at width 4: offset 2 gives -6, sent as 65530.
        /// </summary>
        public unsafe int GetFixedField32(int index, int offset)
        {
            return *((int*)MMD.fdget(this.mmd, (short)index, (ushort)(-4 - offset)));
        }

        /// <summary>
        /// The 64-bit and double reads both use -8 minus the offset.
        /// </summary>
        public unsafe long GetFixedField64(int index, int offset)
        {
            return *((long*)MMD.fdget(this.mmd, (short)index, (ushort)(-8 - offset)));
        }

        public unsafe double GetFixedFieldDouble(int index, int offset)
        {
            return *((double*)MMD.fdget(this.mmd, (short)index, (ushort)(-8 - offset)));
        }

        public static unsafe IntPtr GetMMD(ushort dbCur, ulong dma)
        {
            return (IntPtr)MMD.rcred(dbCur, dma);
        }

        public static unsafe IntPtr MakeMMD()
        {
            return (IntPtr)MMD.rctmp();
        }

        /// <summary>
        /// Other ManagedMMD values wrapping the same pointer still hold it afterwards and must not
        /// be used.
        /// </summary>
        public static unsafe void FreeMMD(IntPtr mmd)
        {
            MMD.fremod((MMD_struct*)mmd.ToPointer());
        }

        public unsafe IntPtr Native
        {
            get { return (IntPtr)this.mmd; }
        }

        /// <summary>
        /// Needs an exact ManagedMMD and compares pointers, matching the == operator.
        /// </summary>
        public unsafe override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
                return false;
            var other = (ManagedMMD)obj;
            return other.mmd == this.mmd;
        }

        public unsafe static bool operator ==(ManagedMMD a, ManagedMMD b)
        {
            return a.mmd == b.mmd;
        }

        public unsafe static bool operator !=(ManagedMMD a, ManagedMMD b)
        {
            return a.mmd != b.mmd;
        }
    }
}
