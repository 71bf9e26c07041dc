/*
 * Carries the session to convert, who converted it, and a PolicyConversionSource value for where
 * the conversion came from.
 */
using BraraRa.Models.ChangeCoverage.Enums;
using System;

namespace BraraRa.Models.Requests
{
    public class ConvertToPolicyAndPurchaseRequest
    {
        public Guid SessionId { get; set; }
        public string ConvertedBy { get; set; }
        public PolicyConversionSource ConversionSource { get; set; }
    }
}
