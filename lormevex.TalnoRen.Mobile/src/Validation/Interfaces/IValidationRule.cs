namespace lormevex.TalnoRen.Mobile.Validation.Interfaces
{
    /// <summary>
    /// A validation rule defines whether a data value (T) is valid or not.
    /// </summary>
    public interface IValidationRule<T>
    {
        /// <summary>
        /// Message to show when Check returns false.
        /// </summary>
        string ValidationMessage { get; set; }

        bool Check(T value);
    }
}
