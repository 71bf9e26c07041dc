/*
 * Carries a user's message and subject with request context such as user agent and referrer, plus
 * EmailUsFrom and EmailUsQueue strings; ClaimsSendQuestionModel extends it with claim ids.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class SendQuestionModel
    {
        public Guid PolicyId { get; set; }
        public string Username { get; set; }
        public string UserAgent { get; set; }
        public string UrlReferrer { get; set; }
        public string Message { get; set; }
        public string Subject { get; set; }
        public string EmailUsFrom { get; set; }
        public string EmailUsQueue { get; set; }
    }
}
