namespace BraraRa.Models.SubmitAClaim
{
    public class Clinic
    {
        /// <summary>
        /// Account identifier of the clinic; kept as a string rather than a Guid.
        /// </summary>
        public string AccountId { get; set; }
        /// <summary>
        /// Line 1 of the street address of the provider
        /// </summary>
        public string AddressLine1 { get; set; }
        /// <summary>
        /// Line 2 of the street address of the provider
        /// </summary>
        public string AddressLine2 { get; set; }
        /// <summary>
        /// CIty of the provider
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// Distance from x you queried the provider by
        /// Only relevant when querying by latlng+distance+postalcode
        /// OR Latlng + distance
        /// </summary>
        public double Distance { get; set; }

        /// <summary>
        /// Lat of this particular provider
        /// </summary>
        public double? Latitude { get; set; }

        /// <summary>
        /// Lng of this particular provider
        /// </summary>
        public double? Longitude { get; set; }

        /// <summary>
        /// Name of the provider - this is the name you wish to display
        /// </summary>
        public string Name { get; set; }

        ///State
        public string State { get; set; }

        /// <summary>
        /// PostalCode
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// Free-text category with no enum behind it, so callers must compare strings.
        /// </summary>
        public string Category { get; set; }
    }
}
