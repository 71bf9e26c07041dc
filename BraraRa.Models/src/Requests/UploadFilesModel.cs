/*
 * Lists loosely typed, string-keyed file dictionaries for one policy id.
 */
using System;
using System.Collections.Generic;

namespace BraraRa.Models.Requests
{
    public class UploadFilesModel
    {
        public Guid PolicyId { get; set; }
        public List<Dictionary<string, object>> FileDataList { get; set; }
    }
}
