/*
 * Describes an email to send: recipient, subject, template name, sender id and logical name, and
 * an IEmailViewModel such as ForgotInfoEmailViewModel.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class SendCustomEmailModel
    {
        public string EmailAddress { get; set; }
        public string Subject { get; set; }
        public string TemplateName { get; set; }
        public Guid SenderId { get; set; }
        public string SenderLogicalName { get; set; }
        public Interfaces.IEmailViewModel EmailTypeModel { get; set; }
    }
}
