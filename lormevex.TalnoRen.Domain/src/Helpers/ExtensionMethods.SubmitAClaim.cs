/*
 * Turns data from the claim submission flow into display and submission models, and checks typed
 * currency amounts. MapSessionToSubmission gathers the session's kept pages and sends claim-form
 * pages through MapPageToClaimModel and invoice pages through MapPageToInvoiceModel.
 * MapPetPolicyDetailToSubmitAClaimPet then reads the resulting ISubmission to decide whether a pet
 * can be chosen for a claim form. MapClinicToVet and IsCurrencyText stand on their own.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BraraRa.Models.SubmitAClaim;
using lormevex.TalnoRen.Domain.Models;
using lormevex.TalnoRen.Domain.Resources;

namespace lormevex.TalnoRen.Domain.Helpers
{
    public static partial class ExtensionMethods
    {
        /// <summary>
        /// With a blank first address line, Addr1 reads "Any Location" and Addr2 is empty.
        /// Otherwise Addr1 joins both street lines with a space, and Addr2 is "City, State
        /// PostalCode".
        /// </summary>
        public static Vet MapClinicToVet(this Clinic clinic)
        {
            var vet = new Vet
            {
                Name = clinic.Name,
                Addr1 = string.IsNullOrWhiteSpace(clinic.AddressLine1) ? "Any Location" : clinic.AddressLine1 + (string.IsNullOrWhiteSpace(clinic.AddressLine2) ? "" : " " + clinic.AddressLine2),
                Addr2 = string.IsNullOrWhiteSpace(clinic.AddressLine1) ? "" : clinic.City + ", " + clinic.State + " " + clinic.PostalCode,
                VetinaryId = clinic.AccountId
            };

            // This Enum.TryParse overload is case-sensitive, so "Preferred" parses but "preferred"
            // falls back to None, as do blank or unknown categories; numeric text such as "4" also
            // parses.
            if (string.IsNullOrWhiteSpace(clinic.Category) || !Enum.TryParse(clinic.Category, out VetCategory category))
            {
                category = VetCategory.None;
            }

            vet.Category = category;
            return vet;
        }

        /// <summary>
        ///     Attempts to see if the input text is a valid currency amount. Determines amount based on the
        ///     CurrentCulture.
        ///     True if valid and if it is the right format. False if it is not valid or is in the wrong format.
        /// </summary>
        public static bool IsCurrencyText(this string text)
        {
            bool result = false;

            if (decimal.TryParse(text, NumberStyles.Currency, CultureInfo.CurrentCulture, out decimal value))
            {
                //this may be too restrictive because we don't know if the app's Resources translations match
                //with what the CultureInfo says
                CultureInfo culture = CultureInfo.CurrentCulture;
                // The text is split on the first character of the culture's decimal separator.
                // More than one separator fails, and with one separator at most two characters may
                // follow it. Under en-US, "$12.5" and "12" pass while "12.345" fails, and anything
                // after the separator counts toward the two.
                string[] decimalSeparators = text.Split(
                    NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]
                );

                if (decimalSeparators.Length < 3)
                {
                    if (decimalSeparators.Length == 2)
                    {
                        result = decimalSeparators[1].Length <= 2;
                    }
                    else
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A missing legibility flag reads as false and a missing page number as 0.
        /// </summary>
        public static InvoiceModel MapPageToInvoiceModel(this Page page)
        {
            return new InvoiceModel
            {
                FileDataByteArray = page.Image,
                IsLegible = page.Legible.GetValueOrDefault(),
                SessionPageId = page.Id,
                SessionPageNumber = page.SessionPageNumber.GetValueOrDefault(),
                EditTextLine1 = Strings.Invoice
            };
        }

        public static ClaimFormModel MapPageToClaimModel(this Page page)
        {
            var data = new ClaimFormModel
            {
                FileDataByteArray = page.Image,
                IsLegible = page.Legible.GetValueOrDefault(),
                SessionPageId = page.Id,
                SessionPageNumber = page.SessionPageNumber.GetValueOrDefault(),
                PetName = page.PetName,
                PetId = page.PetId
            };

            // A page with no pet, or an empty pet id, is flagged for review with the not-eligible
            // message; its edit text lines are still filled in.
            if (!data.PetId.HasValue || data.PetId.Value == Guid.Empty)
            {
                data.ErrorMessage = Strings.NotEligibleAtDate;
                data.NeedsReviewed = true;
            }

            data.EditTextLine1 = Strings.ClaimForm;
            data.EditTextLine2 = data.PetName;
            data.EditTextLine3 = Strings.ChangePet;
            return data;
        }

        public static ISubmission MapSessionToSubmission(this SubmitAClaimSessionData data)
        {
            var submission = new Submission
            {
                ClaimFormList = new List<ClaimFormModel>(),
                InvoiceList = new List<InvoiceModel>(),
                InvoiceDetails = data.InvoiceDetails
            };

            var pages = new List<Page>();
            foreach (Document iDocument in data.Documents)
            {
                // Only pages that were reviewed and not removed are kept, in document order and
                // then page order.
                var iPages = iDocument.Pages.Where(a => !a.Removed && a.Reviewed).ToList();
                if (iPages.Count > 0)
                {
                    pages.AddRange(iPages);
                }
            }
            // Pages of any category other than claim form or invoice are ignored.
            foreach (Page iPage in pages.Where(a => a.DocumentCategory == BraraRa.Models.SubmitAClaim.Enums.DocumentCategory.ClaimForm).ToList())
            {
                ClaimFormModel iData = iPage.MapPageToClaimModel();
                submission.ClaimFormList.Add(iData);
            }

            var invoiceDocuments = pages.Where(a => a.DocumentCategory == BraraRa.Models.SubmitAClaim.Enums.DocumentCategory.Invoice).ToList();
            // Invoice pages are numbered by their position among invoice pages only, starting at
            // 1. The second invoice page gets the text of Strings.Page followed by " 2".
            for (var i = 0; i < invoiceDocuments.Count; i++)
            {
                var iData = invoiceDocuments[i].MapPageToInvoiceModel();
                iData.EditTextLine2 = $"{Strings.Page} {i + 1}";
                submission.InvoiceList.Add(iData);
            }

            return submission;
        }

        /// <summary>
        /// Yields one of three outcomes: not eligible at the invoice date, valid, or already listed
        /// on another claim form.
        /// </summary>
        public static SubmitAClaimPet MapPetPolicyDetailToSubmitAClaimPet(this PetPolicyDetails pet, ISubmission submission, Guid? currentPagePetId)
        {
            var iPet = new SubmitAClaimPet
            {
                PetId = pet.PetId,
                PetName = pet.PetName,
                BeginCoverageDate = pet.BeginCoverageDate?.ConvertToZalrivioDateTime(),
                HasCoverage = pet.HasCoverage
            };

            // Only a covered pet whose coverage begins after the invoice date is refused here. A
            // missing begin date makes the lifted comparison false and falls through.
            // submission.InvoiceDetails must not be null.
            if (pet.HasCoverage && pet.BeginCoverageDate?.ConvertToZalrivioDateTime() > submission.InvoiceDetails.InvoiceDate)
            {
                iPet.StatusDescription = "Not eligible at invoice date.";
                iPet.ShortDescription = "Not eligible";
            }
            else if (currentPagePetId is object && currentPagePetId.Value == pet.PetId
                || !submission.ClaimFormList.Any(a => a.PetId is object && a.PetId.Value == pet.PetId))
            {
                // Valid when this pet is the one on the page being edited, so a page can keep its
                // own pet, or when no claim form names it yet.
                iPet.Valid = true;
            }
            else
            {
                // Reached when a different claim form already names this pet.
                iPet.StatusDescription = "Already listed on claim.";
                iPet.ShortDescription = "Already on claim";
            }

            return iPet;
        }
    }
}
