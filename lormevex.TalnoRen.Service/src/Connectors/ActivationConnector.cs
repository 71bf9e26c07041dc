/*
 * Posts an activation code to the Activation controller's Activate endpoint and returns the
 * server's bool, with the same cookie handling and exceptions as every base-class call; it differs
 * from AccountConnector.Activate only in the controller segment of the URL.
 */
using RestSharp;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using BraraRa.Models.Lib;
using BraraRa.Models.Lib.Exceptions;
using BraraRa.Models.Responses;
using BraraRa.Models.DTO;
using BraraRa.Models.Requests;

namespace lormevex.TalnoRen.Service.Connectors
{
    public class ActivationConnector : ApiConnectionBase, IActivationConnector
    {

        public bool Activate(string activationCode)
        {
            return Post<bool, string>("Activate", activationCode);
        }

        protected override string ControllerName
        {
            get { return "Activation"; }
        }
        
        public ActivationConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
        {
        }
    }
}
