/*
 * Wraps a list of pages as a public field, null unless assigned.
 */
using BraraRa.Models.SubmitAClaim;
using System.Collections.Generic;

namespace BraraRa.Models.Responses
{
    public class PagesByIdResponse
    {
        public List<Page> Pages;
    }
}
