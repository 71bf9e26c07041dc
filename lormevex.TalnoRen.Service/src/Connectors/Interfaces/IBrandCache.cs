/*
 * Declares lookup of a BraraRa brand by its string key, plus a default brand.
 */
namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IBrandCache
    {
        BraraRa.Models.Brand GetBrand(string brand);
        BraraRa.Models.Brand GetDefault();
    }
}
