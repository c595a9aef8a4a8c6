/*
 * Exposes a static entry point that opens the configuration dialog through one FirstMileService
 * shared by the class. ChargeSalesResult declares no members.
 */
namespace FirstMileInterface
{
    public class ChargeSalesResult
    {
    }
    public static class SalesOrderService
    {
        static FirstMileService service = new FirstMileService();
        /// <summary>
        /// Open First Mile Configuration dialog.
        /// </summary>
        public static void Configure()
        {
            service.ShowConfigDialog();
        }
    }
}
