/*
 * Saves a pet's status text, validity and selection flags, species, and a picture passed as a
 * string.
 */
using System;

namespace BraraRa.Models.Requests
{
    public class PetDetailsSaveRequest
    {
        public Guid PetId { get; set; }
        public string StatusDescription { get; set; }
        public string ShortDescription { get; set; }
        public bool Valid { get; set; }
        public bool IsSelected { get; set; }
        public string Species { get; set; }
        public string PetPicString { get; set; }
    }
}
