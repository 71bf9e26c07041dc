/*
 * Declares the label text and icon id shown for local authentication.
 */
namespace lormevex.TalnoRen.Service.Interfaces
{
    public interface IAuthenticationHelperService
    {
        string GetLoacalAuthLabelText();
        string GetLocalAuthIconId();
    }
}
