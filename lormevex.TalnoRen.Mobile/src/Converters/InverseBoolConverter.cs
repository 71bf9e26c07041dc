namespace lormevex.TalnoRen.Mobile.Converters
{
    /// <summary>
    /// The name some pages use for InverseBooleanConverter.
    /// </summary>
    public class InverseBoolConverter : InverseBooleanConverter
    {
    }
}
