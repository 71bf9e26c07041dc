/*
 * Holds one message in both HTML and plain-text form, with a subject, an identifier and an
 * optional end time.
 */
using System;

namespace BraraRa.Models.DTO
{
    public class PetParentMessageDto
    {
        public string ActivityId { get; set; }
        public string MessageHtml { get; set; }
        public string Subject { get; set; }
        public DateTime? ActualEnd { get; set; }
        public string MessageText { get; set; }
    }

}
