/*
 * Runs the three calls of FirstMileService (card form, configuration dialog and update checks) and
 * asserts on the typed results built from their replies.
 */
using FirstMileInterface;

namespace Tests
{
    public class FirstMileServiceTests
    {
        readonly FirstMileService service = new FirstMileService();

        [Fact]
        public void CardFormIsDeclinedForItsAmount()
        {
            // The expected Declined result, the echoed 12.50 amount and the reason "No card
            // reader" match the reply ATSSecurePostUI.ShowCreditCardForm builds. That reply copies
            // the text after "/Amount:" up to the next slash.
            var result = service.ShowCreditCardForm(new CreditCardFormParameters { TransactionType = TransactionType.Sale, Amount = 12.50m });
            Assert.Equal(CreditResult.Declined, result.Result);
            Assert.Equal(12.50m, result.Amount);
            Assert.Equal("No card reader", result.DeclineReasion);
        }

        [Fact]
        public void ConfigDialogGivesBackTheSettings()
        {
            var settings = new ConfigParameters { AtsId = "A1", AvsLevel = AvsLevel.OnlyPostalCodeMustMatch, ProcessOnSwipe = true };
            // The settings must come back equivalent property for property, including those left
            // null.
            Assert.Equivalent(settings, service.ShowConfigDialog(settings), strict: true);
        }

        [Fact]
        public void UpdateChecksReportNoUpdate()
        {
            var check = service.GetCheckForUpdate();
            Assert.False(check.UpdateAvailable);
            // The version only has to be non-empty, not a particular value.
            Assert.False(string.IsNullOrEmpty(check.Version));
            var install = service.GetCheckForUpdates(true);
            Assert.False(install.UpdateAvailable);
            Assert.False(install.Installed);
            Assert.False(string.IsNullOrEmpty(install.Version));
        }
    }
}
