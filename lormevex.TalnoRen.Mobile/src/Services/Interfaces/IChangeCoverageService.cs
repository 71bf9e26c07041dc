/*
 * Contract for the coverage-change flow: entering it with a request, validating the session, and
 * navigating to an error page or an indexed customize page.
 */
using lormevex.TalnoRen.Domain.Models;
using System.Threading.Tasks;

namespace lormevex.TalnoRen.Mobile.Services.Interfaces
{
    public interface IChangeCoverageService
    {
        Task EnterChangeCoverage(EnterChangeCoverageRequest request, bool forceFirstEntry = false);
        Task<bool> ValidateSession();
        void NavigateToErrorPage(string title, string message, bool allowContactUs);
        Task NavigateToCustomizePage(int petIndex);
    }
}
