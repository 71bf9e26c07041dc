namespace lormevex.TalnoRen.Domain.Models
{
    /// <summary>
    /// The values of the portal's payment type (BillingResponse.PaymentTypeValue).
    /// </summary>
    public enum PaymentTypes
    {
        Card = 1,
        Bank = 2,
        Payroll = 3
    }
}
