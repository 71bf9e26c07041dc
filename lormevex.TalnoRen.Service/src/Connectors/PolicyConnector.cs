/*
 * Asks two policy questions under the "Policy" controller name: the usernames tied to an email
 * string, and whether wellness should be hidden for a policy Guid, read back as a plain bool.
 */
using System;
using System.Collections.Generic;
using BraraRa.Models.Requests;
using lormevex.TalnoRen.Service.Connectors.Interfaces;
using lormevex.TalnoRen.Service.Interfaces;

namespace lormevex.TalnoRen.Service.Connectors
{
  public class PolicyConnector : ApiConnectionBase, IPolicyConnector
  {
    protected override string ControllerName => "Policy";

    /// <summary>
    /// Posts to the same action name as ForgotInfoConnector.GetUsernamesFromEmail, but under the
    /// "Policy" controller name.
    /// </summary>
    public IList<string> GetUsernamesFromEmail(string requestData)
    {
      return this.Post<IList<string>, string>("GetUsernamesFromEmail", requestData);
    }

    public bool CheckShouldHideWellness(Guid policyId)
    {
      return this.Post<bool, Guid>("CheckShouldHideWellness", policyId);
    }

    public PolicyConnector(IZalrivioSerializerForRestSharp serializer) : base(serializer)
    {
    }
  }
}
