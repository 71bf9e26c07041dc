namespace lormevex.TalnoRen.Domain.Models
{
    /// <summary>
    /// Payment choices by the portal's payment type value: EFT is a bank account (PaymentTypes.Bank).
    /// </summary>
    public enum PaymentOptions
    {
        EFT = 2
    }
}
