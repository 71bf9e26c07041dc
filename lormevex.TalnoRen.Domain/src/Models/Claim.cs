/*
 * Holds one claim's data for display, with two read-only properties that format its dates through
 * ConvertToZalrivioDateTime and Strings.DisplayDateFormat on every read. None of its properties
 * raise change notifications, so a bound view sees date changes only when it reads the properties
 * again.
 */
using lormevex.TalnoRen.Domain.Helpers;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Domain.Models
{
    public class Claim
    {
        #region Properties

        public string PetId { get; set; }

        public string PetName { get; set; }

        public string PetImage { get; set; }

        public ImageSource PetImageSource { get; set; }

        public Guid Id { get; set; }

        public bool Active { get; set; }

        public string Number { get; set; }

        public DateTime StartOfService { get; set; }

        public DateTime ServiceDate { get; set; }

        /// <summary>
        /// Despite the "From" name, this formats StartOfService, while ServiceDateToString below
        /// formats ServiceDate.
        /// </summary>
        public string ServiceDateFromString
        {
            get
            {
                return StartOfService.ConvertToZalrivioDateTime().ToString(Strings.DisplayDateFormat);
            }
        }

        public string ServiceDateToString
        {
            get
            {
                return ServiceDate.ConvertToZalrivioDateTime().ToString(Strings.DisplayDateFormat);
            }
        }

        public bool IsStartDateVisible { get; set; }

        public bool IsServiceDateVisible { get; set; }

        public string ProviderName { get; set; }

        public ClaimReview ReviewStatus { get; set; }

        /// <summary>
        /// Messages, MessageCount and HasMessages are set separately; nothing here keeps the count
        /// equal to the list length or the flag in step with either.
        /// </summary>
        public List<Message> Messages { get; set; }

        public int MessageCount { get; set; }

        public bool IsPending { get; set; }

        public bool HasMessages { get; set; }

        public bool IsCompleted { get; set; }

        public bool IsHold { get; set; }

        public string ClaimDiagnosis { get; set; }

        public bool ArchivedPet { get; set; }

        #endregion Properties
    }
}
