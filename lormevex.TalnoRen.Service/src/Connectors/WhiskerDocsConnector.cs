/*
 * Implements IWhiskerDocsConnector by delegating to the Post helper of ApiConnectionBase, passing
 * the serializer to the base constructor.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;
using System;

namespace lormevex.TalnoRen.Service.Connectors
{
    public class WhiskerDocsConnector : ApiConnectionBase, IWhiskerDocsConnector
    {

        #region Constructors

        public WhiskerDocsConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
        {


        }

        #endregion

        /// <summary>
        /// Supplies the controller name that ApiConnectionBase reads through this override.
        /// </summary>
        protected override string ControllerName => "WhiskerDocs";

        public GetWhiskerDocsPetParentDataResponse GetPolicyData(Guid policyId)
        {
            // The action name comes from nameof, so renaming this method changes the string passed
            // to Post; the policy Guid is the value sent.
            return Post<GetWhiskerDocsPetParentDataResponse, Guid>(nameof(GetPolicyData), policyId);
        }
    }
}
