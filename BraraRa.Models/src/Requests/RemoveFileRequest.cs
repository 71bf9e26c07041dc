/*
 * Names a file to remove, with the session, username and policy it belongs to.
 */
using System;
using BraraRa.Models.SubmitAClaim;

namespace BraraRa.Models.Requests
{
    public class RemoveFileRequest
    {
        /// <summary>
        /// File here is BraraRa.Models.SubmitAClaim.File, brought in by the using directive, not
        /// System.IO.File.
        /// </summary>
        public File FileToRemove { get; set; }
        public Guid SessionId { get; set; }
        public string Username { get; set; }
        public Guid PolicyID { get; set; }
    }
}
