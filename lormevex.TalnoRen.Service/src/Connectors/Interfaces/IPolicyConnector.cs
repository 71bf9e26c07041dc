/*
 * Declares username lookup by email, with the same signature as in IForgotInfoConnector, and a
 * per-policy check on whether wellness should be hidden.
 */
using BraraRa.Models.Lib;
using System;
using System.Collections.Generic;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IPolicyConnector
    {
        IList<string> GetUsernamesFromEmail(string requestData);
        public bool CheckShouldHideWellness(Guid PolicyId);
    }
}
