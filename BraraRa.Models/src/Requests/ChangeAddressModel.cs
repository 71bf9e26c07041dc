using System;

namespace BraraRa.Models.Requests
{
    /// <summary>
    /// A new mailing address, with the billing address beside it when they differ.
    /// </summary>
    public class ChangeAddressModel
    {
        public string Street { get; set; }
        public string Suite { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public Guid PolicyId { get; set; }
        public string RatingZip { get; set; }
        public bool BillingAddressSame { get; set; }
        public string BillingStreet { get; set; }
        public string BillingSuite { get; set; }
        public string BillingCity { get; set; }
        public string BillingState { get; set; }
        public string BillingZip { get; set; }
    }
}
