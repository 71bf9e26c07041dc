/*
 * Provides the home-screen data for the current user and policy. The data is fetched from the home
 * connector on first read and then kept in the manager.
 */
using BraraRa.Models.Responses;
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Helpers;
using lormevex.TalnoRen.Service.Connectors;
using lormevex.TalnoRen.Service.Connectors.Interfaces;

namespace lormevex.TalnoRen.Service.Managers
{
    public class HomeManager : BaseManager
    {
        IHomeConnector _homeConnector;
        lormevex.TalnoRen.Service.Security.ISecuredStorage _securedStorage;
        PolicyManager _policyManager;
        HomeResponse _homeResponse;

        public HomeManager(IHomeConnector homeConnector, Security.ISecuredStorage securedStorage, PolicyManager policyManager)
        {
            _homeConnector = homeConnector;
            _securedStorage = securedStorage;
            _policyManager = policyManager;
        }

        public HomeResponse homeResponse
        {
            get
            {
                // Lazy load: the first read calls GetHomeResponse, and later reads return the
                // stored value, which nothing in this class clears, ResetManager included. A null
                // result is not treated as loaded, so the next read fetches again.
                if(_homeResponse == null)
                {
                    _homeResponse = GetHomeResponse();
                }
                return _homeResponse;
            }
            set { }
        }

        HomeResponse GetHomeResponse()
        {
            var request = new HomeModel()
            {
                UserName = _securedStorage.GetUsername(),
                PolicyId = _securedStorage.GetCurrentPolicyId(),
            };
            return _homeConnector.GetHomeInfo(request);
        }

        public override void ResetManager()
        {

        }
    }
}
