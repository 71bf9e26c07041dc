namespace lormevex.TalnoRen.Mobile.ViewModels.ReviewNewCoverage
{
    public class MyPetViewModel
    {
        /// <summary>
        /// All three properties default to null until they are assigned.
        /// </summary>
        public string Id { get; set; } = null;

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; } = null;

        public string ImageResource { get; set; } = null;
    }
}
