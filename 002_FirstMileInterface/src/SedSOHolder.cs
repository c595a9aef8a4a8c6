using System;

namespace FirstMileInterface
{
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
