/*
 * Pairs a raw byte pointer with its size without owning that memory; Zero passes both to
 * MMD.nulls.
 */
using System;

namespace Belrelor
{
    public unsafe struct MemoryBuffer
    {
        internal byte* buffer;
        internal int size;

        public MemoryBuffer(byte* buffer, int size)
        {
            this.buffer = buffer;
            this.size = size;
        }

        public IntPtr Native
        {
            get { return (IntPtr)this.buffer; }
        }

        public int Size
        {
            get { return this.size;  }
        }

        public void Zero()
        {
            // The size is narrowed to ushort, so sizes above 65535 wrap.
            mmd.MMD.nulls(this.buffer, (ushort)this.size);
        }
    }
}
