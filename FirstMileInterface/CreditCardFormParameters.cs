using System.Text;

namespace FirstMileInterface
{
    /// <summary>
    /// Request for the credit card form. Only the properties that are set are sent, each as
    /// "/key:value".
    /// </summary>
    public class CreditCardFormParameters
    {
        /// <summary>
        /// Sale, PreAuth, PostAuth, AuthReversal, Refund, Void or Credit.
        /// </summary>
        public TransactionType? TransactionType { get; set; }
        /// <summary>
        /// Amount of transaction.
        /// </summary>
        public decimal? Amount { get; set; }
        /// <summary>
        /// Tax included in the amount.
        /// </summary>
        public decimal? TaxAmount { get; set; }
        /// <summary>
        /// Unique order id associated with transaction.
        /// </summary>
        public int? OrderId { get; set; }
        /// <summary>
        /// Unique system transaction id of an earlier transaction, for post-auth, void, etc.
        /// </summary>
        public int? TransactionId { get; set; }
        /// <summary>
        /// Merchant's own order number, shown on the receipt.
        /// </summary>
        public string MerchantOrderNumber { get; set; }
        /// <summary>
        /// Token returned by an earlier transaction, used instead of reading a card.
        /// </summary>
        public int? Token { get; set; }
        /// <summary>
        /// Masked card number of the token's card.
        /// </summary>
        public string Last4Digits { get; set; }
        /// <summary>
        /// Whether a token should be returned for the card.
        /// </summary>
        public bool? Tokenize { get; set; }
        /// <summary>
        /// EBT transaction kind.
        /// </summary>
        public EbtTransactionSubType? TransactionSubType { get; set; }
        /// <summary>
        /// Photo id shown by the card holder.
        /// </summary>
        public PhotoIdType? PhotoIdType { get; set; }
        /// <summary>
        /// Encoding of the returned signature image.
        /// </summary>
        public ImageEncoding? ReturnImageEncoding { get; set; }
        /// <summary>
        /// Format of the returned signature image.
        /// </summary>
        public ImageFormat? ReturnImageFormat { get; set; }

        public string ToParameterString()
        {
            return new StringBuilder()
                .Write("TransactionType", this.TransactionType)
                .Write("Amount", this.Amount)
                .Write("TaxAmount", this.TaxAmount)
                .Write("OrderID", this.OrderId)
                .Write("TransactionID", this.TransactionId)
                .Write("MerchantOrderNumber", this.MerchantOrderNumber)
                .Write("Token", this.Token)
                .Write("Last4Digits", this.Last4Digits)
                .Write("Tokenize", this.Tokenize)
                .Write("TransactionSubType", this.TransactionSubType)
                .Write("PhotoIdType", this.PhotoIdType)
                .Write("ReturnImageEncoding", this.ReturnImageEncoding)
                .Write("ReturnImageFormat", this.ReturnImageFormat)
                .ToString();
        }
    }
}
