using System;

namespace FirstMileInterface
{
    /// <summary>
    /// A block of the host's sales-order memory. Nothing here reads its fields, so its layout is
    /// not given.
    /// </summary>
    internal struct SedSO
    {
    }
    internal struct SedSOHolder
    {
        /// <summary>
        /// Raw pointer into host memory. This struct does not own or free it.
        /// </summary>
        private unsafe SedSO* ptr;
        public unsafe SedSOHolder(IntPtr ptr)
        {
            this.ptr = (SedSO*)ptr.ToPointer();
        }
    }
}
