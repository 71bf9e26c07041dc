/*
 * One message's subject, body, read flag and an optional date that is null until set.
 */
using System;

namespace lormevex.TalnoRen.Domain.Models
{
    public class Message
    {
        #region Properties

        public string Subject { get; set; }

        public bool ReadState { get; set; }

        public string Body { get; set; }

        public DateTime? Date { get; set; }

        #endregion Properties
    }
}
