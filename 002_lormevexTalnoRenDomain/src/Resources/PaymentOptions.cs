namespace lormevex.TalnoRen.Domain.Resources
{
    /// <summary>
    /// Compared with BillingResponse.PaymentTypeValue, so EFT keeps the number of a bank payment.
    /// </summary>
    public enum PaymentOptions
    {
        EFT = 2
    }
}
