/*
 * Declares profile edits for phone number, username and password, each reporting success only as a
 * bool, plus reading profile data by policy id.
 */
using BraraRa.Models.Requests;
using BraraRa.Models.Responses;
using System;

namespace lormevex.TalnoRen.Service.Connectors.Interfaces
{
    public interface IProfileConnector
    {
        bool ChangePhoneNumber(ChangePhoneNumberModel request);
        bool ChangeUsername(ChangeUsernameModel model);
        bool ChangePassword(ChangePasswordModel model);
        ProfileDataResponse GetProfileData(Guid policyId);
    }
}
