namespace FirstMileInterface
{
    /// <summary>
    /// Typed view of the key=value reply returned by the credit card form. Every property stays at
    /// its default when its key is missing or its value does not parse.
    /// </summary>
    public class CreditCardFormResult : DataContainer
    {
        /// <summary>
        /// Approved or Declined.
        /// </summary>
        public CreditResult Result { get; private set; }
        /// <summary>
        /// “P” for pass through, “E” for error, 0 – integer as is will identify the external account.
        /// </summary>
        public int Account { get; private set; }
        /// <summary>
        /// Amount of transaction.
        /// </summary>
        public decimal Amount { get; private set; }
        /// <summary>
        /// MMYY.
        /// </summary>
        public string Expiration { get; private set; }
        /// <summary>
        /// 6 digit approval code.
        /// </summary>
        public string ApprovalCode { get; private set; }
        /// <summary>
        /// Name of transaction.
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Unique system transaction id for transaction.
        /// </summary>
        public int TransactionId { get; private set; }
        /// <summary>
        /// Unique order id associated with transaction.
        /// </summary>
        public int OrderId { get; private set; }
        /// <summary>
        /// Detail message associated with transaction.
        /// </summary>
        public TransactionType Detail { get; private set; }
        /// <summary>
        /// Credit or Debit.
        /// </summary>
        public string AccountType { get; private set; }
        /// <summary>
        /// Did transaction result in partial approval (true) or full approval (false).
        /// </summary>
        public bool? PartialApproval { get; private set; }
        /// <summary>
        /// Terminal id for device: DDDDNNNNNN where DDDD is the domain of the reader and NNNNNN is serial number of reader.
        /// </summary>
        public string TermId { get; private set; }
        /// <summary>
        /// Merchant provided merchant id.
        /// </summary>
        public string MerchantId { get; private set; }
        /// <summary>
        /// Card balance after transaction.
        /// </summary>
        public decimal? Balance { get; private set; }
        /// <summary>
        /// Terms of transaction: "Cash", "Check", "VISA", "MasterCard", "Discover", "AMEX", "External Account", etc.
        /// </summary>
        public string Terms { get; private set; }
        /// <summary>
        /// Encrypted token representation of card information. Can be used for return, repeat, void, etc.
        /// </summary>
        public int? Token { get; private set; }
        /// <summary>
        /// Masked card number shown in xxxx-xxxx-xxxx-DDDD format.
        /// </summary>
        public string Last4Digits { get; private set; }
        /// <summary>
        /// Swiped, Keyed, EmvContact, EmvContactless, FallbackSwipe, FallbackKeyed, Rfid
        /// </summary>
        public EntryMethod EntryMethod { get; private set; }
        /// <summary>
        /// Street address on file associated with card. Applies to AVS/CVV2 results.
        /// </summary>
        public string Address1 { get; private set; }
        /// <summary>
        /// Apartment, Suite, etc.
        /// </summary>
        public string Address2 { get; private set; }
        /// <summary>
        /// City on file associated with card. Applies to AVS/CVV2 results.
        /// </summary>
        public string City { get; private set; }
        /// <summary>
        /// State on file associated with card. Applies to AVS/CVV2 results.
        /// </summary>
        public string State { get; private set; }
        /// <summary>
        /// Zipcode on file associated with card. Applies to AVS/CVV2 results.
        /// </summary>
        public string Zipcode { get; private set; }
        /// <summary>
        /// Phone number on file associated with card.
        /// </summary>
        public string Phone { get; private set; }
        /// <summary>
        /// Email on file associated with card.
        /// </summary>
        public string Email { get; private set; }
        /// <summary>
        /// General Receipt Grouping
        /// </summary>
        public ReceiptGroup ReceiptGroup { get; private set; }
        /// <summary>
        /// Sale Card Summary Group.
        /// </summary>
        public string ReceiptGroup2 { get; private set; }
        /// <summary>
        /// Sale Plan Summary Group.
        /// </summary>
        public string ReceiptGroup3 { get; private set; }
        /// <summary>
        /// Signature image. This group is returned based on request.
        /// </summary>
        public string Signature { get; private set; }
        /// <summary>
        /// Decline response.
        /// </summary>
        public string DeclineReasion { get; private set; }
        /// <summary>
        /// "Update in progress" response.
        /// </summary>
        public bool UpdateInProgress { get; private set; }
        /// <summary>
        /// Never throws for missing or malformed fields; such fields are skipped. A repeated key
        /// does throw, because the line parser adds each key with Dictionary.Add.
        /// </summary>
        public static CreditCardFormResult TryParse(string values)
        {
            var results = new CreditCardFormResult();
            // Keys are matched case-insensitively, so "Balance", "EntryMethod" and the address
            // keys below also match upper-case spellings in the reply.
            var data = ParseMultiLineKeyValues(values);
            // Enum names are matched ignoring case. A value outside CreditResult leaves Result at
            // None.
            if (data.TryGetValue("RESULT", out string raw) && System.Enum.TryParse<CreditResult>(raw, true, out var result))
            {
                results.Result = result;
            }
            // A non-numeric ACCOUNT such as "P" or "E" fails int.TryParse, so Account stays 0.
            if (data.TryGetValue("ACCOUNT", out raw) && int.TryParse(raw, out int account))
            {
                results.Account = account;
            }
            // Amounts are read with the invariant culture, so "12.50" is twelve and a half under
            // any culture.
            if (data.TryGetValue("AMOUNT", out raw) && decimal.TryParse(raw, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decimal amount))
            {
                results.Amount = amount;
            }
            if (data.TryGetValue("EXPIRATION", out string expiration))
            {
                results.Expiration = expiration;
            }
            // The key is looked up with exactly this spelling. Renaming it changes which reply
            // field fills ApprovalCode.
            if (data.TryGetValue("APROVALCODE", out raw))
            {
                results.ApprovalCode = raw;
            }
            if (data.TryGetValue("NAME", out raw))
            {
                results.Name = raw;
            }
            if (data.TryGetValue("TRANSACTIONID", out raw) && int.TryParse(raw, out int transactionId))
            {
                results.TransactionId = transactionId;
            }
            if (data.TryGetValue("ORDERID", out raw) && int.TryParse(raw, out int orderId))
            {
                results.OrderId = orderId;
            }
            // Only the value 1 means partial approval. Any other integer gives false, and a
            // missing or non-numeric value leaves null.
            if (data.TryGetValue("PARTIAL_APPROVAL", out raw) && int.TryParse(raw, out int partialApproval))
            {
                results.PartialApproval = partialApproval == 1;
            }
            // DETAIL is read after RESULT and PARTIAL_APPROVAL on purpose, because its meaning
            // depends on both. Moving this block above them would change how it is interpreted.
            if (data.TryGetValue("DETAIL", out raw))
            {
                // Exact, case-sensitive match. In this case neither Detail nor DeclineReasion is
                // set.
                if (raw == "Update in progress")
                {
                    results.UpdateInProgress = true;
                }
                else if (results.Result == CreditResult.Declined)
                {
                    // For a decline, DETAIL holds free text instead of a TransactionType name, so
                    // it is stored as text and not parsed.
                    results.DeclineReasion = raw;
                }
                else
                {
                    // The suffix is stripped only when PARTIAL_APPROVAL was 1. For example,
                    // "SALE-PARTIAL" becomes "SALE" before the enum parse.
                    if (results.PartialApproval == true && raw.EndsWith("-PARTIAL"))
                    {
                        raw = raw.Substring(0, raw.Length - "-PARTIAL".Length);
                    }
                    // Names that do not match a TransactionType leave Detail at its default value.
                    if (System.Enum.TryParse<TransactionType>(raw, true, out var detail))
                    {
                        results.Detail = detail;
                    }
                }
            }
            if (data.TryGetValue("ACCOUNTTYPE", out raw))
            {
                results.AccountType = raw;
            }
            if (data.TryGetValue("TERMID", out raw))
            {
                results.TermId = raw;
            }
            if (data.TryGetValue("MERCHANTID", out raw))
            {
                results.MerchantId = raw;
            }
            if (data.TryGetValue("Balance", out raw) && decimal.TryParse(raw, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var balance))
            {
                results.Balance = balance;
            }
            if (data.TryGetValue("TERMS", out raw))
            {
                results.Terms = raw;
            }
            // A token that is not an integer, or is outside the Int32 range, leaves Token null.
            if (data.TryGetValue("TOKEN", out raw) && int.TryParse(raw, out int token))
            {
                results.Token = token;
            }
            if (data.TryGetValue("LAST4DIGITS", out string last4Digits))
            {
                results.Last4Digits = last4Digits;
            }
            if (data.TryGetValue("EntryMethod", out raw) && System.Enum.TryParse<EntryMethod>(raw, true, out var entryMethod))
            {
                results.EntryMethod = entryMethod;
            }
            if (data.TryGetValue("Address1", out raw))
            {
                results.Address1 = raw;
            }
            if (data.TryGetValue("Address2", out raw))
            {
                results.Address2 = raw;
            }
            if (data.TryGetValue("City", out raw))
            {
                results.City = raw;
            }
            if (data.TryGetValue("State", out raw))
            {
                results.State = raw;
            }
            // The reply key is "Zip", while the property is named Zipcode.
            if (data.TryGetValue("Zip", out raw))
            {
                results.Zipcode = raw;
            }
            if (data.TryGetValue("Phone", out raw))
            {
                results.Phone = raw;
            }
            if (data.TryGetValue("Email", out raw))
            {
                results.Email = raw;
            }
            // RECEIPTGROUP1 holds its own pipe-separated key:value list, which is parsed into a
            // ReceiptGroup. This property stays null when the key is absent.
            if (data.TryGetValue("RECEIPTGROUP1", out raw))
            {
                var group = new ReceiptGroup();
                // This parse also fails on a repeated key within the group. Values are kept as raw
                // strings and are not converted.
                var d = ParsePipedKeyValues(raw);
                if (d.TryGetValue("TransactionType", out raw))
                {
                    group.TransactionType = raw;
                }
                if (d.TryGetValue("TransactionResult", out raw))
                {
                    group.TransactionResult = raw;
                }
                if (d.TryGetValue("Timestamp", out raw))
                {
                    group.Timestamp = raw;
                }
                if (d.TryGetValue("MerchantOrderNumber", out raw))
                {
                    group.MerchantOrderNumber = raw;
                }
                if (d.TryGetValue("MerchantId", out raw))
                {
                    group.MerchantId = raw;
                }
                if (d.TryGetValue("TermId", out raw))
                {
                    group.TermId = raw;
                }
                if (d.TryGetValue("Amount", out raw))
                {
                    group.Amount = raw;
                }
                if (d.TryGetValue("Cashback", out raw))
                {
                    group.Cashback = raw;
                }
                if (d.TryGetValue("EntryMethod", out raw))
                {
                    group.EntryMethod = raw;
                }
                if (d.TryGetValue("Name", out raw))
                {
                    group.Name = raw;
                }
                if (d.TryGetValue("AccountType", out raw))
                {
                    group.AccountType = raw;
                }
                if (d.TryGetValue("Account", out raw))
                {
                    group.Account = raw;
                }
                if (d.TryGetValue("OrderId", out raw))
                {
                    group.OrderId = raw;
                }
                if (d.TryGetValue("TransactionId", out raw))
                {
                    group.TransactionId = raw;
                }
                if (d.TryGetValue("AuthCode", out raw))
                {
                    group.AuthCode = raw;
                }
                if (d.TryGetValue("DeclineCode", out raw))
                {
                    group.DeclineCode = raw;
                }
                if (d.TryGetValue("DeclineMessage", out raw))
                {
                    group.DeclineMessage = raw;
                }
                if (d.TryGetValue("BatchNumber", out raw))
                {
                    group.BatchNumber = raw;
                }
                if (d.TryGetValue("AvsResult", out raw))
                {
                    group.AvsResult = raw;
                }
                if (d.TryGetValue("Cvv2Result", out raw))
                {
                    group.Cvv2Result = raw;
                }
                if (d.TryGetValue("OdometerReading", out raw))
                {
                    group.OdometerReading = raw;
                }
                // The key is matched with exactly this spelling, "VechileId".
                if (d.TryGetValue("VechileId", out raw))
                {
                    group.VechileId = raw;
                }
                if (d.TryGetValue("PurchaseDevSequenceNumber", out raw))
                {
                    group.PurchaseDevSequenceNumber = raw;
                }
                if (d.TryGetValue("Balance", out raw))
                {
                    group.Balance = raw;
                }
                results.ReceiptGroup = group;
            }
            // Receipt groups 2 and 3, and the signature, are kept unparsed.
            if (data.TryGetValue("RECEIPTGROUP2", out raw))
            {
                results.ReceiptGroup2 = raw;
            }
            if (data.TryGetValue("RECEIPTGROUP3", out raw))
            {
                results.ReceiptGroup3 = raw;
            }
            if (data.TryGetValue("SIGNATURE", out raw))
            {
                results.Signature = raw;
            }
            return results;
        }
    }
    /// <summary>
    /// Receipt fields from RECEIPTGROUP1, all kept as the raw text sent by the service.
    /// </summary>
    public class ReceiptGroup
    {
        /// <summary>
        /// “Credit”, “Debit”, “EBT”, “Check Guarantee”, “ACH”, “Gift”, “Fuel Rewards”, “Loyalty”;
        /// </summary>
        public string TransactionType { get; set; }
        /// <summary>
        /// “Approved” or “Declined” (implied if element exists).
        /// </summary>
        public string TransactionResult { get; set; }
        /// <summary>
        /// MM-dd-yyyy HHmmss.
        /// </summary>
        public string Timestamp { get; set; }
        /// <summary>
        /// Reference – MMOrderNumber.
        /// </summary>
        public string MerchantOrderNumber { get; set; }
        /// <summary>
        /// Reference – RMMerchantID.
        /// </summary>
        public string MerchantId { get; set; }
        /// <summary>
        /// Reference – LaneTermID.
        /// </summary>
        public string TermId { get; set; }
        /// <summary>
        /// Reference – Amount.
        /// </summary>
        public string Amount { get; set; }
        /// <summary>
        /// Reference – Cashback.
        /// </summary>
        public string Cashback { get; set; }
        /// <summary>
        /// Reference – Entry.
        /// </summary>
        public string EntryMethod { get; set; }
        /// <summary>
        /// Reference – Name.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Reference – AcctType.
        /// </summary>
        public string AccountType { get; set; }
        /// <summary>
        /// Reference – Account.
        /// </summary>
        public string Account { get; set; }
        /// <summary>
        /// Reference – OrderID.
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// Reference – HostTransactionID.
        /// </summary>
        public string TransactionId { get; set; }
        /// <summary>
        /// Reference – AuthCode.
        /// </summary>
        public string AuthCode { get; set; }
        /// <summary>
        /// Reference – Declinecode.
        /// </summary>
        public string DeclineCode { get; set; }
        /// <summary>
        /// Reference – DeclineMessage.
        /// </summary>
        public string DeclineMessage { get; set; }
        /// <summary>
        /// Reference – BatchNumber.
        /// </summary>
        public string BatchNumber { get; set; }
        /// <summary>
        /// Reference – Avs_Region_Status_Code.
        /// </summary>
        public string AvsResult { get; set; }
        /// <summary>
        /// Reference – Cvv_Region_Status_Code.
        /// </summary>
        public string Cvv2Result { get; set; }
        /// <summary>
        /// Reference – OdometerReading.
        /// </summary>
        public string OdometerReading { get; set; }
        /// <summary>
        /// Reference – VehicleID.
        /// </summary>
        public string VechileId { get; set; }
        /// <summary>
        /// When available, the transaction number assigned by the lane controller.
        /// </summary>
        public string PurchaseDevSequenceNumber { get; set; }
        /// <summary>
        /// Current account balance.
        /// </summary>
        public string Balance { get; set; }
    }
}
