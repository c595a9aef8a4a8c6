namespace FirstMileInterface
{
    /// <summary>
    /// Six unsigned 64-bit values, embedded by value in SRH and SalesOrderStatic.
    /// </summary>
    public struct GL
    {
        public ulong gl;
        public ulong pc1;
        public ulong pc2;
        public ulong pc3;
        public ulong pc4;
        public ulong job;
    }
}
