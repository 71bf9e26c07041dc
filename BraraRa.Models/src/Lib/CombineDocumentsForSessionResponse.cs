/*
 * Describes a combined PDF by its file name, original bytes and, for each document category, the
 * pages and page numbers it covers.
 */
using BraraRa.Models.SubmitAClaim;
using BraraRa.Models.SubmitAClaim.Enums;
using System.Collections.Generic;

namespace BraraRa.Models.Lib
{
    public class CombineDocumentsForSessionResponse
    {
        public string FileName { get; set; }
        public List<SacSubDocumentInfo> DocumentInfos { get; set; }
        public byte[] OriginalPdf { get; set; }
    }

    public class SacSubDocumentInfo
    {
        public DocumentCategory DocumentCategory { get; set; }

        /// <summary>
        /// PageNumbers and Pages are separate lists, and nothing in this class keeps them aligned.
        /// </summary>
        public List<int> PageNumbers { get; set; }

        public List<Page> Pages { get; set; }
    }
}
