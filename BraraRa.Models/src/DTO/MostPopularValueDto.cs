/*
 * Holds four plan option values as strings; [Serializable] lets runtime serializers that require
 * the attribute accept it.
 */
using System;

namespace BraraRa.Models.DTO
{
    [Serializable()]
    public class MostPopularValueDto
    {
        public string Annual { get; set; }
        public string Deductible { get; set; }
        public string Reimbursement { get; set; }
        public string RxOption { get; set; }
    }
}
