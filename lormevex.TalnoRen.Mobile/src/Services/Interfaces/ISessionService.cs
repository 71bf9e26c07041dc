/*
 * Contract for session tracking: starting tracking and its timer, extending the session, ending
 * tracking, and handling session end.
 */
using System.Threading.Tasks;

namespace lormevex.TalnoRen.Mobile.Services.Interfaces
{
    public interface ISessionService
    {
        Task StartTrackSessionAsync();
        Task StartSessionTimerAsync();
        Task HandleSessionEnd(bool showFingerprintPrompt);
        void EndTrackSession();
        void ExtendSession();
    }
}
