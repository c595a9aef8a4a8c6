/*
 * Named option sets used by the card interface, each member with an explicit value starting at 0
 * and rising by one. CreditCardFormResult.TryParse fills CreditResult, EntryMethod and
 * TransactionType with case-insensitive Enum.TryParse. Text matching no name leaves the zero
 * member in place. Because Enum.TryParse also accepts digit strings, the explicit numbers are part
 * of what a response can select.
 */
namespace FirstMileInterface
{
    public enum ACHMethod
    {
        StandardACH = 0,
        ExtendedACH = 1,
        Check21 = 2,
        CheckGuarantee = 3,
        PaperGuarantee = 4,
    }
    public enum AvsLevel
    {
        OnlyAddressMustMatch = 0,
        OnlyPostalCodeMustMatch = 1,
        Only9DigitPostalCodeMustMatch = 2,
        EitherAddressOrPostalCodeMustMatch = 3,
        EitherAddressOr9DigitPostalCodeMustMatch = 4,
        AddressAnd5DigitPostalCodeMustMatch = 5,
        AddressAnd9DigitPostalCodeMustMatch = 6,
    }
    public enum CreditProvider
    {
        CarCareONE = 0,
        CFNA = 1,
        DriveCard = 2,
        Goodyear = 3,
        ServiceCentral = 4,
    }
    public enum CreditResult
    {
        /// <summary>
        /// None is what Result keeps when RESULT is absent or unparsable. A digit string such as
        /// "2" maps to Declined.
        /// </summary>
        None = 0,
        Success = 1,
        /// <summary>
        /// Declined sends the DETAIL text into DeclineReasion instead of Detail. That test works
        /// only because RESULT is parsed before DETAIL.
        /// </summary>
        Declined = 2,
        Error = 3,
    }
    public enum EbtTransactionSubType
    {
        EBT = 0,
        EBT_CashBenefitSale = 1,
        EBT_FoodStampSale = 2,
        EBT_FoodStampVoucherSale = 3,
        EBT_CashBenefitWithdrawal = 4,
        EBT_BalanceInquiry = 5,
        EBT_CashBenefitBalanceInquiry = 6,
        EBT_FoodStampBalanceInquiry = 7,
        EBT_FoodStampReturn = 8,
        EBT_CashBenefitReturn = 9,
    }
    public enum EntryMethod
    {
        /// <summary>
        /// Swiped is 0, so an absent or unparsed EntryMethod value reads as Swiped.
        /// </summary>
        Swiped = 0,
        Keyed = 1,
        EmvContact = 2,
        EmvContactless = 3,
        FallbackSwipe = 4,
        FallbackKeyed = 5,
        Rfid = 6,
    }
    public enum ImageEncoding
    {
        Base64 = 0,
        BinHex = 1,
    }
    public enum ImageFormat
    {
        Bmp = 0,
        Emf = 1,
        Gif = 2,
        Jpeg = 3,
        Pcl = 4,
        Png = 5,
        Tiff = 6,
        Wmf = 7,
    }
    public enum MerchantIndustry
    {
        AutoRetail = 0,
        DirectMarketing = 1,
        ECommerce = 2,
        FootRestaurant = 3,
        HotelLodging = 4,
        LoanRepayment = 5,
        OilFueling = 6,
        Retail = 7,
    }
    public enum PhotoIdType
    {
        DriverLicense = 0,
        GreenCard = 1,
        MilitaryId = 2,
        Passport = 3,
        StateIdCard = 4,
    }
    /// <summary>
    /// None is the default, kept when DETAIL names no type.
    /// </summary>
    public enum TransactionType
    {
        None = 0,
        /// <summary>
        /// With PartialApproval true, DETAIL "Sale-PARTIAL" loses its suffix and parses as Sale.
        /// </summary>
        Sale = 1,
        PreAuth = 2,
        PostAuth = 3,
        AuthReversal = 4,
        Refund = 5,
        Void = 6,
        Credit = 7,
    }
}
