/*
 * Three-state answer, where None is the default zero value.
 */
namespace lormevex.TalnoRen.Domain.Resources
{
    public enum SpayedNeutered
    {
        None,
        Yes,
        No
    }
}
