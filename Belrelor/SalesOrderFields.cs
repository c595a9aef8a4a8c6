/*
 * Names numeric field indices for sales order records.
 */
namespace Belrelor
{
    public static class SalesOrderFields
    {
        // Information
        public static readonly int IdNumber = 1;

        // Monetary
        public static readonly int TotalDollars = 24;
    }
}
