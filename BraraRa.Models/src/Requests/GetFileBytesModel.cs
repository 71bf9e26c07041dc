/*
 * Requests a file's bytes by policy id and a string file reference.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class GetFileBytesModel
    {
        public Guid PolicyId { get; set; }
        public string FileDoc { get; set; }
    }
}
