/*
 * Fetches profile data for the current policy id from secured storage, passing the connector's
 * response straight back.
 */
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Security;

namespace lormevex.TalnoRen.Service.Managers
{
    public class ProfileManager : BaseManager
    {
        ISecuredStorage _securedStorage;
        IProfileConnector _profileConnector;

        public ProfileManager(IProfileConnector profileConnector, ISecuredStorage securedStorage)
        {
            _profileConnector = profileConnector;
            _securedStorage = securedStorage;
        }

        public ProfileDataResponse GetProfileDetailsResponse()
        {
            // Unlike the pet and policy managers, nothing is cached, so every call reaches the
            // connector.
            return _profileConnector.GetProfileData(_securedStorage.GetCurrentPolicyId());
        }

        public override void ResetManager()
        {
        }
    }
}
