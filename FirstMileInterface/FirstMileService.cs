/*
 * Wraps one ATSSecurePostUI instance, created with the service and shared by all its calls. Each
 * method turns typed parameters into the string the UI takes, calls the matching UI method, and
 * parses the returned text into a result object.
 */
using ATSSecurePostUILib;
using System.Diagnostics;

namespace FirstMileInterface
{
    public class FirstMileService
    {
        private readonly ATSSecurePostUI ui = new ATSSecurePostUI();

        public CheckForUpdateResult GetCheckForUpdate()
        {
            return CheckForUpdateResult.TryParse(ui.CheckForUpdate());
        }
        public CheckForUpdatesResult GetCheckForUpdates(bool install)
        {
            return CheckForUpdatesResult.TryParse(ui.CheckForUpdates(install));
        }
        public void ShowConfigDialog()
        {
            ui.ShowConfigDialog();
        }
        public ConfigParameters ShowConfigDialog(ConfigParameters parameters)
        {
            return ConfigParameters.TryParse(ui.ShowConfigDialog(parameters.ToParameterString()));
        }
        public CreditCardFormResult ShowCreditCardForm(CreditCardFormParameters parameters)
        {
            var input = parameters.ToParameterString();
            // Request and raw response go to the debug output, in DEBUG builds only, so a parse
            // result can be compared with the exact text.
            Debug.WriteLine(input);
            var raw = ui.ShowCreditCardForm(input);
            Debug.WriteLine(raw);
            return CreditCardFormResult.TryParse(raw);
        }
    }
}
