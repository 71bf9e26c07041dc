/*
 * Sex values; mappers cast service numbers directly, where 1 is Male.
 */
namespace lormevex.TalnoRen.Domain.Resources
{
    public enum Sex
    {
        None,
        Male,
        Female
    }
}
