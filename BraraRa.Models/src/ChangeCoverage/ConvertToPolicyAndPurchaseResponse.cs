/*
 * Reports the outcome of converting a session to a policy and purchasing it: error and conversion
 * flags, the purchase response, the resulting PetParentData, validation messages and the policy
 * id.
 */
using System;
using System.Collections.Generic;
using BraraRa.Models.Lib;

namespace BraraRa.Models.ChangeCoverage
{
    public class ConvertToPolicyAndPurchaseResponse
    {
        public bool Errored { get; set; }

        public bool PolicyConverted { get; set; }

        public PurchaseEndorsementResponse PurchaseResponse { get; set; }

        public PetParentData PetParentData { get; set; }

        public bool PolicyFirstBillsAuthorized { get; set; }

        public List<string> ValidationMessages { get; set; }

        public bool EndorsementInPast { get; set; }

        public Guid PolicyId { get; set; }
    }
}
