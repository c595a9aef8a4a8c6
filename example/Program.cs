/*
 * Takes an order id and a total from the arguments, writes them into a new record, and reads them
 * back. It then charges the total as a Sale through FirstMileService, saves settings, calls
 * SalesOrderService.Configure and reports whether an update is available. The record is freed in
 * the finally block even when a step throws.
 */
using Belrelor;
using FirstMileInterface;
using System;

namespace Example
{
    /// <summary>
    /// Does the host's part: makes a sales order, charges its total, configures the payment UI and
    /// checks for an update.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // Both arguments are optional. With none given, the order is 1001 for 12.50.
            var id = args.Length > 0 ? args[0] : "1001";
            var total = args.Length > 1 ? args[1] : "12.50";
            var order = new ManagedMMD(ManagedMMD.MakeMMD());
            try
            {
                order.PutField(SalesOrderFields.IdNumber, 0, id);
                order.PutField(SalesOrderFields.TotalDollars, 0, total);
                // The charged amount is the total read back from the record as a double and cast
                // to decimal, so "12.50" is sent as 12.5.
                var amount = order.GetFieldDouble(SalesOrderFields.TotalDollars, 0);
                Console.WriteLine("Order {0}, total {1:0.00}", order.GetField32(SalesOrderFields.IdNumber, 0), amount);

                var service = new FirstMileService();
                var result = service.ShowCreditCardForm(new CreditCardFormParameters
                {
                    TransactionType = TransactionType.Sale,
                    Amount = (decimal)amount,
                });
                Console.WriteLine("Charge: {0} {1:0.00} ({2})", result.Result, result.Amount, result.DeclineReasion);

                // Only AtsId and ProcessOnSwipe are set; the other settings stay null.
                service.ShowConfigDialog(new ConfigParameters { AtsId = "DEMO", ProcessOnSwipe = true });
                SalesOrderService.Configure();

                var update = service.GetCheckForUpdate();
                Console.WriteLine("Update available: {0}, version {1}", update.UpdateAvailable, update.Version);
            }
            finally
            {
                ManagedMMD.FreeMMD(order.Native);
            }
        }
    }
}
