/*
 * Declares an empty internal class with no members, fields or behavior.
 */
namespace lormevex.TalnoRen.Domain.MiscInfo
{
    class HomeData
    {
    }
}
