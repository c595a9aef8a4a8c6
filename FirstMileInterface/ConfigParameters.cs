using System.Text;

namespace FirstMileInterface
{
    /// <summary>
    /// Settings of the configuration dialog, sent and read back as "/key:value" text. Every
    /// property stays null when its key is missing or its value does not parse.
    /// </summary>
    public class ConfigParameters : DataContainer
    {
        /// <summary>
        /// Merchant's ATS account id.
        /// </summary>
        public string AtsId { get; set; }
        /// <summary>
        /// Sub account id under the ATS account.
        /// </summary>
        public string AtsSubId { get; set; }
        /// <summary>
        /// Merchant PIN.
        /// </summary>
        public string MerchantPin { get; set; }
        public MerchantIndustry? MerchantIndustry { get; set; }
        public AvsLevel? AvsLevel { get; set; }
        public ACHMethod? ACHMethod { get; set; }
        public CreditProvider? CreditProvider { get; set; }
        /// <summary>
        /// Process the transaction as soon as the card is swiped.
        /// </summary>
        public bool? ProcessOnSwipe { get; set; }
        /// <summary>
        /// Allow card tokens to be returned.
        /// </summary>
        public bool? AllowTokenization { get; set; }

        public string ToParameterString()
        {
            return new StringBuilder()
                .Write("ATSID", this.AtsId)
                .Write("ATSSubID", this.AtsSubId)
                .Write("MerchantPIN", this.MerchantPin)
                .Write("MerchantIndustry", this.MerchantIndustry)
                .Write("AvsLevel", this.AvsLevel)
                .Write("ACHMethod", this.ACHMethod)
                .Write("CreditProvider", this.CreditProvider)
                .Write("ProcessOnSwipe", this.ProcessOnSwipe)
                .Write("AllowTokenization", this.AllowTokenization)
                .ToString();
        }
        /// <summary>
        /// Never throws for missing or malformed values. Enum names must match in case, and bools
        /// are read from 1 and 0 as they are written.
        /// </summary>
        public static ConfigParameters TryParse(string values)
        {
            var results = new ConfigParameters();
            var data = ParseKeyValues(values);
            if (data.TryGetValue("ATSID", out string raw))
            {
                results.AtsId = raw;
            }
            if (data.TryGetValue("ATSSubID", out raw))
            {
                results.AtsSubId = raw;
            }
            if (data.TryGetValue("MerchantPIN", out raw))
            {
                results.MerchantPin = raw;
            }
            if (data.TryGetValue("MerchantIndustry", out raw))
            {
                results.MerchantIndustry = ParseEnum<MerchantIndustry>(raw);
            }
            if (data.TryGetValue("AvsLevel", out raw))
            {
                results.AvsLevel = ParseEnum<AvsLevel>(raw);
            }
            if (data.TryGetValue("ACHMethod", out raw))
            {
                results.ACHMethod = ParseEnum<ACHMethod>(raw);
            }
            if (data.TryGetValue("CreditProvider", out raw))
            {
                results.CreditProvider = ParseEnum<CreditProvider>(raw);
            }
            if (data.TryGetValue("ProcessOnSwipe", out raw))
            {
                results.ProcessOnSwipe = ParseFlag(raw);
            }
            if (data.TryGetValue("AllowTokenization", out raw))
            {
                results.AllowTokenization = ParseFlag(raw);
            }
            return results;
        }
        private static bool? ParseFlag(string value)
        {
            return value == "1" ? true : value == "0" ? (bool?)false : null;
        }
    }
}
