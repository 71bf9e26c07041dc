/*
 * Species values; mappers cast service numbers directly, where 2 is Dog.
 */
namespace lormevex.TalnoRen.Domain.Resources
{
    public enum Species
    {
        None,
        Cat,
        Dog
    }
}
