/*
 * Specializes InvoiceClaimBaseModel for a claim form page, fixing InvoiceOrClaim to ClaimForm and
 * adding pet, review and error fields. Each setter goes through MvvmLight's Set, which stores the
 * value and raises PropertyChanged only when it differs from the current one.
 */
using lormevex.TalnoRen.Domain.Resources;
using GalaSoft.MvvmLight;
using System;

namespace lormevex.TalnoRen.Domain.Models
{
    public class ClaimFormModel : InvoiceClaimBaseModel
    {
        /// <summary>
        /// Null until a pet is assigned.
        /// </summary>
        private Guid? _petId;
        private string _petName;
        
        private bool _needsReviewed;
        private string _errorMessage;

        public override InvoiceOrClaim InvoiceOrClaim => InvoiceOrClaim.ClaimForm;
        
        public Guid? PetId
        {
            get { return _petId; }
            set { Set(() => PetId, ref _petId, value); }
        }

        public string PetName
        {
            get { return _petName; }
            set { Set(() => PetName, ref _petName, value); }
        }

        public bool NeedsReviewed
        {
            get { return _needsReviewed; }
            set { Set(() => NeedsReviewed, ref _needsReviewed, value); }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { Set(() => ErrorMessage, ref _errorMessage, value); }
        }

    }
}
