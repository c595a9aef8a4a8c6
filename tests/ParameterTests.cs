/*
 * Checks the text formats of the FirstMileInterface types with no service involved. It covers the
 * "/key:value" strings written for the form and the configuration, and the key=value replies read
 * into results. It also covers amounts under a culture with a comma decimal separator, and the two
 * update replies.
 */
using FirstMileInterface;
using System.Globalization;

namespace Tests
{
    public class ParameterTests
    {
        [Fact]
        public void CreditCardFormParametersWriteOnlySetValuesInOrder()
        {
            // The properties are set out of order, yet the string follows the fixed order of
            // ToParameterString. A true bool is written as 1 and an enum by its name.
            var parameters = new CreditCardFormParameters
            {
                ReturnImageFormat = ImageFormat.Png,
                Tokenize = true,
                OrderId = 7,
                TransactionType = TransactionType.Refund,
            };
            Assert.Equal("/TransactionType:Refund/OrderID:7/Tokenize:1/ReturnImageFormat:Png", parameters.ToParameterString());
        }

        [Fact]
        public void ConfigParametersReadBackWhatTheyWrite()
        {
            var settings = new ConfigParameters
            {
                AtsId = "A1",
                AtsSubId = "S2",
                MerchantPin = "1234",
                MerchantIndustry = MerchantIndustry.Retail,
                AvsLevel = AvsLevel.AddressAnd9DigitPostalCodeMustMatch,
                ACHMethod = ACHMethod.Check21,
                CreditProvider = CreditProvider.CFNA,
                ProcessOnSwipe = true,
                AllowTokenization = false,
            };
            // Every property is set, so this round trip covers each key, both enum kinds and both
            // flag values.
            Assert.Equivalent(settings, ConfigParameters.TryParse(settings.ToParameterString()), strict: true);
            Assert.Null(ConfigParameters.TryParse("/ACHMethod:check21").ACHMethod);
        }

        [Fact]
        public void CreditCardFormResultReadsApprovals()
        {
            // RESULT=SUCCESS and DETAIL=refund are matched without regard to case. The receipt
            // group is one line of name:value pairs split at "|".
            var result = CreditCardFormResult.TryParse("RESULT=SUCCESS\r\nAMOUNT=20.00\r\nAPROVALCODE=654321\r\nTRANSACTIONID=55\r\nDETAIL=refund\r\nTOKEN=999\r\nEntryMethod=EMVCONTACT\r\nRECEIPTGROUP1=TransactionType:Credit|AuthCode:654321|VechileId:V9");
            Assert.Equal(CreditResult.Success, result.Result);
            Assert.Equal(20.00m, result.Amount);
            Assert.Equal("654321", result.ApprovalCode);
            Assert.Equal(55, result.TransactionId);
            Assert.Equal(TransactionType.Refund, result.Detail);
            Assert.Equal(999, result.Token);
            Assert.Equal(EntryMethod.EmvContact, result.EntryMethod);
            Assert.Equal("Credit", result.ReceiptGroup.TransactionType);
            Assert.Equal("654321", result.ReceiptGroup.AuthCode);
            Assert.Equal("V9", result.ReceiptGroup.VechileId);

            // DETAIL=SALE-PARTIAL is expected to give Sale, and PARTIAL_APPROVAL=1 sets
            // PartialApproval.
            var partial = CreditCardFormResult.TryParse("RESULT=Success\r\nPARTIAL_APPROVAL=1\r\nDETAIL=SALE-PARTIAL");
            Assert.True(partial.PartialApproval);
            Assert.Equal(TransactionType.Sale, partial.Detail);
        }

        [Fact]
        public void CreditCardFormResultKeepsDeclinesAndUpdates()
        {
            // For a decline, the DETAIL text becomes the decline reason and Detail stays None.
            var declined = CreditCardFormResult.TryParse("RESULT=Declined\r\nDETAIL=Insufficient funds");
            Assert.Equal("Insufficient funds", declined.DeclineReasion);
            Assert.Equal(TransactionType.None, declined.Detail);

            // An error whose detail is "Update in progress" sets UpdateInProgress and is not taken
            // as a decline reason.
            var updating = CreditCardFormResult.TryParse("RESULT=Error\r\nDETAIL=Update in progress");
            Assert.True(updating.UpdateInProgress);
            Assert.Null(updating.DeclineReasion);

            // A RESULT word that is not recognised gives CreditResult.None rather than throwing.
            Assert.Equal(CreditResult.None, CreditCardFormResult.TryParse("RESULT=Pending").Result);
        }

        [Fact]
        public void AmountsAreWrittenAndReadAlikeUnderACommaDecimalCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so these asserts hold only if amounts
            // are written and parsed independently of the current culture. The previous culture is
            // restored in finally so later tests are unaffected.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // 12.5m must be written as 12.5, not 12,5.
                Assert.Equal("/Amount:12.5", new CreditCardFormParameters { Amount = 12.5m }.ToParameterString());
                var result = CreditCardFormResult.TryParse("AMOUNT=12.50\r\nBalance=3.25");
                Assert.Equal(12.50m, result.Amount);
                Assert.Equal(3.25m, result.Balance);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void UpdateResultsReadAnInstalledUpdate()
        {
            // One reply carries all three keys. CheckForUpdateResult ignores INSTALLED, while
            // CheckForUpdatesResult reads it on top of the shared fields.
            const string reply = "UPDATEAVAILABLE=1\r\nVERSION=2.1.0\r\nINSTALLED=1";
            var check = CheckForUpdateResult.TryParse(reply);
            Assert.True(check.UpdateAvailable);
            Assert.Equal("2.1.0", check.Version);
            var install = CheckForUpdatesResult.TryParse(reply);
            Assert.True(install.UpdateAvailable);
            Assert.Equal("2.1.0", install.Version);
            Assert.True(install.Installed);
        }
    }
}
