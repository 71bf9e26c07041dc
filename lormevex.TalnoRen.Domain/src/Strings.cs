/*
 * Holds the app's display text, file extensions, date patterns and a few key-like values as fields
 * of one class, which other code reads by name. The first block is const, so each value is
 * compiled into every caller; the rest are static readonly (with one plain static field), so they
 * are set once when the type initializes and are read at run time. Many entries are fragments or
 * string.Format patterns with {0} or {1} items, and the caller joins or formats them. Three
 * messages append Resources.Config.ContactNumber when the fields are initialized.
 */
namespace lormevex.TalnoRen.Domain
{
    using lormevex.TalnoRen.Domain.Resources;

    /// <summary>
    /// Every member is a const or a static field, so no data is held per instance and code reads
    /// them as Strings.Name. The class is not marked static, so new Strings() compiles but yields
    /// an object with no instance state.
    /// </summary>
    public class Strings
    {
        /// <summary>
        /// The fields from here through SpecialCharacter are const. The compiler copies each value
        /// into every assembly that reads it, so after an edit, those assemblies must be rebuilt to
        /// see the new text. Being const also lets these values appear in switch case labels and
        /// attribute arguments, which the static readonly fields further down cannot.
        /// </summary>
        public const string Password = "Password";
        public const string ConfirmPassword = "Confirm Password";
        public const string Username = "Username";
        /// <summary>
        /// SIGNOUT holds capitalised "SIGN OUT", while the static readonly SignOut holds "Sign
        /// Out". They are independent fields, so a change to one wording leaves the other as it is.
        /// </summary>
        public const string SIGNOUT = "SIGN OUT";
        public const string ChoosePolicy = "CHOOSE POLICY";
        public const string Status = "Status";
        /// <summary>
        /// The extension values keep the leading dot and are lower case, the same shape
        /// Path.GetExtension returns for a lower-case file name. An == or default string.Equals
        /// comparison is ordinal and case-sensitive, so ".JPG" does not equal JpgFormat unless the
        /// caller compares with StringComparison.OrdinalIgnoreCase. JpegFormat and JpgFormat are
        /// distinct values, so a check that should accept both spellings has to test both.
        /// </summary>
        public const string JpegFormat = ".jpeg";
        public const string JpgFormat = ".jpg";
        public const string PngFormat = ".png";
        public const string PdfFormat = ".pdf";
        public const string DocFormat = ".doc";
        public const string BillingAddress = "Billing Address";
        public const string Phone = "Phone";
        public const string MailingAddress = "Mailing Address";
        /// <summary>
        /// Unlike the labels around it, this value has no space and equals the field's own name.
        /// Wherever it is compared as a key, both sides should use this field, so that an edit to
        /// the text keeps them matched.
        /// </summary>
        public const string UpdateName = "UpdateName";

        //ViewClaims
        public const string Settings = "Settings";
        /// <summary>
        /// SETTINGSCaps is the upper-case copy of Settings. Editing the wording of one does not
        /// change the other.
        /// </summary>
        public const string SETTINGSCaps = "SETTINGS";
        /// <summary>
        /// Claimsfor and ViewallClaims end in "for" with no trailing space, so a joined pet name
        /// needs a separator. For example, Claimsfor + " " + "Max" gives "Claims for Max".
        /// </summary>
        public const string Claimsfor = "Claims for";
        public const string StartofService = "Start of Service";
        public const string ServiceDate = "Service Date";
        /// <summary>
        /// ViewallClaims and ViewAllClaims (further down) differ only in the case of one letter. C#
        /// names are case-sensitive, so they are two fields: this one holds "View All Claims for"
        /// and the other holds "View All Claims".
        /// </summary>
        public const string ViewallClaims = "View All Claims for";

        public const string Active = "Active";
        public const string Unread = "Unread";
        /// <summary>
        /// Singular and plural pairs (ArchivedPets/ArchivedPet, Pets/Pet) are chosen by count, for
        /// example ArchivedPet for exactly one pet. The archived pair's text says "Previously
        /// Insured", not "Archived", so a search for the visible words finds them only under these
        /// names.
        /// </summary>
        public const string ArchivedPets = "Previously Insured Pets";
        public const string ArchivedPet = "Previously Insured Pet";
        public const string Pets = "Pets";
        public const string Pet = "Pet";

        //claim-quick-look
        public const string NeedsInformation = "Needs Information";
        /// <summary>
        /// Open, OnHold, InReview and Complete each have a matching *Description field below, as
        /// does NeedsInformation. Completed and Pending have none, so a lookup that pairs a status
        /// label with its description would find nothing for those two.
        /// </summary>
        public const string Open = "Open";
        public const string OnHold = "On Hold";
        public const string InReview = "In Review";
        public const string Complete = "Complete";
        public const string Completed = "Completed";
        public const string CompletedClaims = "Completed Claims";
        /// <summary>
        /// Pending holds "Pending Info", not "Pending". Text compared against it must include the
        /// word Info.
        /// </summary>
        public const string Pending = "Pending Info";

        //claim-status-details
        public const string NeedsInformationDescription = "Before we can move forward, we need additional information. We've reached out to your vet. Please check your messages for more details.";
        public const string OpenDescription = "Your claim is open and pending review. You should receive an updated message soon!";
        public const string OnHoldDescription = "Your claim is on hold pending additional information. Once we have this, our team can continue our review. See your messages below for details.";
        public const string InReviewDescription = "A claims adjuster is reviewing your claim. You will receive an update as soon as the review is complete.";
        public const string CompleteDescription = "Your claim is complete. Please review your Explanation of Benefits for a complete breakdown of this claim.";
        public const string ExplanationofBenefits = "Explanation of Benefits";
        /// <summary>
        /// The file name ends in ".pdf", the same text as PdfFormat, so an EndsWith(PdfFormat)
        /// check on it returns true.
        /// </summary>
        public const string BenefitsDocument = "ExplanationOfBenefits.pdf";

        //claim-status-details2
        public const string EndofService = "End of Service";
        public const string VeterinaryClinic = "Veterinary Clinic";
        public const string ClaimDiagnosis = "Claim Diagnosis";
        /// <summary>
        /// The nine claim amount labels form a three-by-three set: Wellness, Illness and Dental,
        /// each with a Claimed, Covered and Paid variant. Adding a new category means adding all
        /// three variants.
        /// </summary>
        public const string ClaimedWellness = "Claimed Wellness";
        public const string CoveredWellness = "Covered Wellness";
        public const string PaidWellness = "Paid Wellness";
        public const string ClaimedIllness = "Claimed Illness";
        public const string CoveredIllness = "Covered Illness";
        public const string PaidIllness = "Paid Illness";
        public const string ClaimedDental = "Claimed Dental";
        public const string CoveredDental = "Covered Dental";
        public const string PaidDental = "Paid Dental";

        //messaging
        public const string Messages = "Messages";
        public const string EmailUs = "Email Us";
        public const string EmailClaims = "Email Claims";
        public const string HelpWithYourClaim = "Question about your claim?";
        public const string ClaimNumber = "Claim Number";
        public const string PetName = "Pet Name";
        public const string Message = "Message";
        public const string EnterMessage = "Enter your message here...";
        public const string SendUsDocuments = "Need to upload documents?";
        public const string SendUsDocumentsDesc = "Submit documents to our claims team by visiting the Send Documents page.";
        public const string SendDocuments = "Send Documents";
        public const string NeedHelp = "Questions? Give us a call.";
        /// <summary>
        /// The service hours appear as three separate literals: Timings, TimingsWithBraces and
        /// TimingsFull (with longer day names). Changing the hours means editing all three.
        /// </summary>
        public const string Timings = "M-F 9:00am-8pm ET - Sat 10am-2pm ET";
        /// <summary>
        /// Begins with a space and wraps the hours in parentheses with a closing period, so it can
        /// follow a sentence directly. For example, "Call us" + TimingsWithBraces gives "Call us
        /// (M-F 9:00am-8pm ET - Sat 10am-2pm ET)."
        /// </summary>
        public const string TimingsWithBraces = " (M-F 9:00am-8pm ET - Sat 10am-2pm ET).";
        public const string TimingsFull = "Mon-Fri 9:00am-8pm ET - Sat 10am-2pm ET";
        public const string ClaimEmailSent = "Your email has been sent to our Claims team!";

        // error messaging
        public const string PasswordMustBe = "Password must be:";
        /// <summary>
        /// The two length labels start in lower case and carry no number, so the caller puts a
        /// count in front of them. For example, a count of 8 gives "8 " + CharactersMaximum = "8
        /// characters maximum". PasswordMustBe ends with a colon so that these lines can follow it.
        /// </summary>
        public const string charactersminiminum = "characters miniminum";
        public const string CharactersMaximum = "characters maximum";
        /// <summary>
        /// The text asks for 3 of the four labels that follow (lowercase, uppercase, number,
        /// special character), so one may be missing. The 3 is written into the literal and does
        /// not follow any count held elsewhere.
        /// </summary>
        public const string PasswordConstains = "And contain 3 of the following:";
        public const string LowercaseLetter = "A lowercase letter";
        public const string UppercaseLetter = "An uppercase letter";
        public const string ANumber = "A number";
        public const string SpecialCharacter = "A special character";


        /// <summary>
        /// From here on, fields are static readonly. They are set once by the type initializer
        /// before the class is first used, and they are read from the field on each access. Unlike
        /// const values, a changed value reaches other assemblies without rebuilding them, but
        /// these fields cannot be used as case labels or attribute arguments.
        /// </summary>
        public static readonly string Back = "Back";
        public static readonly string Forward = "Forward";
        public static readonly string Cancel = "Cancel";
        /// <summary>
        /// CancelCaps holds "CANCEL", while the field named CANCEL further down holds "Cancel". A
        /// name in capitals does not mean capital text, so check the value before choosing one.
        /// </summary>
        public static readonly string CancelCaps = "CANCEL";
        public static readonly string ContinueAnyway = "Continue Anyway";
        public static readonly string Alert = "Alert";
        /// <summary>
        /// PolicyIsNotActive and PasswordExpired hold their own names without spaces, unlike the
        /// display text around them. Anything that matches on these values depends on this exact
        /// spelling.
        /// </summary>
        public static readonly string PolicyIsNotActive = "PolicyIsNotActive";
        public static readonly string PasswordExpired = "PasswordExpired";
        /// <summary>
        /// The braced part is plain text, not a numbered format item. Passing this string as the
        /// format argument of string.Format throws FormatException. String.Replace on the whole
        /// "{Play | App}" token does not throw.
        /// </summary>
        public static readonly string AppStoreUpdate = "There is an update available. Please go to the {Play | App} Store to update your device before logging in.";
        public static readonly string MyPets = "My Pets";
        public static readonly string ReimbursementLimit = "Reimbursement Limit";
        public static readonly string Deductible = "Deductible";
        public static readonly string AnnualDeductible = "Annual Deductible";
        public static readonly string WellnessReward = "Wellness Reward";
        public static readonly string WellnessRewards = "Wellness Rewards";
        public static readonly string AnnualWellnessRewards = "Annual Wellness Rewards";
        /// <summary>
        /// Starts with two spaces and ends with "at ", so a phone number can be appended directly.
        /// For example, Pets15yearsandolder + Pets15PhoneNumber ends the sentence with the number.
        /// The leading spaces are kept wherever the text is shown.
        /// </summary>
        public static readonly string Pets15yearsandolder = "  Pets aged 15 years and older cannot be added through the app. Please give us a call at ";
        /// <summary>
        /// Pets15PhoneNumber and ZalrivioPhoneNumber hold the same number as two separate literals.
        /// CustCareNumber and several longer messages hold another number written into their own
        /// text, so changing a number means editing each copy.
        /// </summary>
        public static readonly string Pets15PhoneNumber = "(800) 555-0100";
        public static readonly string Hasthispetbeen = "Has your pet had a vet visit in the last 12 months?";
        /// <summary>
        /// Like Pets15yearsandolder, this begins with two spaces, which stay in the displayed text.
        /// </summary>
        public static readonly string Yourpetmusthavebeen = "  Your pet must have been examined by a veterinarian within the last 12 months. If your pet is recently adopted or hasn't had an exam in the last year, an exam in the first 14 days of your policy is required for coverage to begin. Pre-existing conditions are not covered.";
        public static readonly string NoInformation = "No Information";
        public static readonly string Error = "Error";
        public static readonly string Please = "Please";
        /// <summary>
        /// The spaces on both sides let this sit between two other fragments with no extra
        /// separators. For example, Please + ContactUs + ForHelp gives "Please Contact Us For
        /// Help".
        /// </summary>
        public static readonly string ContactUs = " Contact Us ";
        public static readonly string ContactUsCanceled = "Contact us below.";
        public static readonly string ForHelp = "For Help";
        /// <summary>
        /// UploadDocuments holds "Upload Invoice", and UploadDocumentTitle further down holds
        /// "Upload Documents". Search by the visible text, not by the name, when finding where a
        /// label comes from.
        /// </summary>
        public static readonly string UploadDocuments = "Upload Invoice";
        public static readonly string UploadOneInvoice = "Upload one invoice and at least one claim form to submit a claim.";
        public static readonly string Invoice = "Invoice";
        public static readonly string InvoiceOnly = "1 Complete Invoice";
        public static readonly string ClaimForm = "Claim Form";
        /// <summary>
        /// ClaimForms covers one or many forms with "(s)", while ClaimForm is the fixed singular.
        /// </summary>
        public static readonly string ClaimForms = "Claim Form(s)";
        public static readonly string Claim = "Claim";
        /// <summary>
        /// Has no trailing space, so a number follows directly. For example, ClaimHash + "123"
        /// gives "Claim #123".
        /// </summary>
        public static readonly string ClaimHash = "Claim #";
        public static readonly string Remove = "Remove";
        public static readonly string ChangePet = "Change Pet";
        public static readonly string Edit = "Edit";
        public static readonly string HaveMoreThanOneQ = "More than one invoice?";
        public static readonly string TakePhoto = "Take Photo";
        public static readonly string SelectFile = "Select File";
        public static readonly string Continue = "Continue";
        public static readonly string Nocameraavailable = "No camera available";
        public static readonly string CaptureClaimForm = "Capture Claim Form";
        public static readonly string CaptureInvoice = "Capture Invoice";
        /// <summary>
        /// OK holds "Ok" in mixed case.
        /// </summary>
        public static readonly string OK = "Ok";
        public static readonly string EditDocs = "Edit Docs";
        public static readonly string EditDocuments = "Edit Documents";
        /// <summary>
        /// Page and Pages are chosen by count, for example Pages for any count other than 1, and
        /// they can follow an XofN result such as "2 of 5".
        /// </summary>
        public static readonly string Page = "Page";
        public static readonly string Pages = "Pages";

        /// <summary>
        /// These are custom DateTime patterns. M and d drop leading zeros, yy keeps the last two
        /// digits of the year and yyyy keeps four. So month 3, day 7 prints as "3/7/" plus the year
        /// digits. The "/" in a custom pattern is replaced by the current culture's date separator,
        /// so the output matches "3/7/…" only under a culture whose separator is "/" or when
        /// CultureInfo.InvariantCulture is passed.
        /// </summary>
        public static readonly string DisplayDateFormat = "M/d/yy";
        public static readonly string DisplayDateFormatWithFullYear = "M/d/yyyy";

        public static readonly string FileLocation = "File Location";

        public static readonly string ContactingServer = "Contacting Server";
        public static readonly string ValidatingCredentials = "Signing In...";
        public static readonly string Unauthenticated = "Unauthenticated";
        public static readonly string Failed = "Please try again.  The Username or Password you entered is incorrect.";
        public static readonly string SuccessButPasswordExpired = "Success But Password Expired";
        public static readonly string Inactive = "Inactive";
        public static readonly string AccountDoesNotExist = "Account Does Not Exist";
        public static readonly string ActivationSent = "You have not activated your account yet.";
        /// <summary>
        /// The contact number is joined to the text by the type initializer. This message keeps
        /// whatever Resources.Config.ContactNumber held at that moment, and a later change to that
        /// member does not update it. If Config's own initialization throws, this field's
        /// initializer fails, and reading any static field of Strings then throws
        /// TypeInitializationException.
        /// </summary>
        public static readonly string LockedOut = "Your account is currently locked out, please try again later or contact us at " + Resources.Config.ContactNumber;

        public static readonly string Holddevicesteadyandfit = "Please hold your device steady and fit your invoice within the borders.";

        public static readonly string InactivityTitle = "Inactivity Alert";
        /// <summary>
        /// InactivityTitle, InactivityLogoutMessage, KeepWorking and SignOut hold the title, body
        /// and two answers of one inactivity prompt. KeepWorking is the answer that does not sign
        /// out.
        /// </summary>
        public static readonly string InactivityLogoutMessage = "You will be signed out due to inactivity";
        public static readonly string KeepWorking = "Keep Working";
        public static readonly string SignOut = "Sign Out";
        public static readonly string NoDiagnosisDialogTitle = "No Diagnosis Provided";
        /// <summary>
        /// The body holds "\n \n", a line break, a single space and another line break, which makes
        /// a blank line between the two paragraphs. The curly apostrophe in "can’t" is not ASCII,
        /// so the source file has to stay in an encoding that keeps it, such as UTF-8.
        /// </summary>
        public static readonly string NoDiagnosisDialogBody = "Your claim will be delayed without a diagnosis or reason for visit provided.\n \nIf you can’t find a diagnosis match from our drop-down menu, feel free to write one in the Additional Details field.";
        /// <summary>
        /// In this pair, NoDiagnosisDialogOk proceeds without a diagnosis and
        /// NoDiagnosisDialogCancel goes back to add one. Both are upper case, unlike most other
        /// button labels here.
        /// </summary>
        public static readonly string NoDiagnosisDialogOk = "CONTINUE WITHOUT DIAGNOSIS";
        public static readonly string NoDiagnosisDialogCancel = "RETURN TO ADD DIAGNOSIS";

        /// <summary>
        /// Each value is a name, then " -- ", then a short detail. A split on " -- " gives the two
        /// parts, for example "UnauthorizedAccessException" and "Unauthorized Access".
        /// </summary>
        public static readonly string PolicyNotSelectedException = "PolicyNotSelectedException -- Multiplepoliciesexist";
        public static readonly string UnauthorizedAccessException = "UnauthorizedAccessException -- Unauthorized Access";

        public static readonly string IpsumLorem = "Lorem ipsum dolor sit amet, consectetur adipiscing elit, sed do eiusmod tempor incididunt ut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut aliquip ex ea commodo consequat. Duis aute irure dolor in reprehenderit in voluptate velit esse cillum dolore eu fugiat nulla pariatur.Excepteur sint occaecat cupidatat non proident, sunt in culpa qui officia deserunt mollit anim id est laborum.";
        public static readonly string LoremIpsumShort = "Lorem Ipsum";

        public static readonly string InstructionsHere = "Instructions Here";
        public static readonly string Details = "Details";
        public static readonly string Upload = "Upload";
        public static readonly string Review = "Review";

        /// <summary>
        /// The text before the "\n" forms its own first line ("Click to Add Location"), and the
        /// explanation follows on the next line.
        /// </summary>
        public static readonly string VetNotFoundExplanationText = "Click to Add Location\nWe don't have this provider in our database within the specified Zip Code. Don't worry, if you provide the full name, we'll add it.";
        public static readonly string NotEligibleAtDate = "Not eligible at invoice date.";

        public static readonly string SubmitaNewClaim = "Submit a New Claim";

        public static readonly string ICloud = "iCloud";
        public static readonly string Photos = "Photos";

        /// <summary>
        /// The "\n" puts "Nothing else." on its own line.
        /// </summary>
        public static readonly string Youllneedtwothings = "You'll need two things to file a claim.\nNothing else.";
        public static readonly string StartAClaim = "Start A Claim";

        /// <summary>
        /// REPLACEIMAGE holds "Replace Image" in mixed case, not capitals.
        /// </summary>
        public static readonly string REPLACEIMAGE = "Replace Image";
        public static readonly string PetonClaimForm = "Pet on Claim Form";

        public static readonly string Oneperpettreated = "One per pet treated";
        public static readonly string OneClaimFormRequired = "One claim form is required for each pet on the invoice.";
        public static readonly string Oneperclaimincluding = "One per claim including dates, tax, total and discounts";
        /// <summary>
        /// The "\n" starts the one-invoice rule on a new line after the list of what the invoice
        /// must include.
        /// </summary>
        public static readonly string InvoiceOnlyDesc = "All pages of the invoice including taxes, discounts, and total amount.\nPlease only upload 1 invoice per submission.";
        public static readonly string WhereisyourinvoicefromQ = "Where is this invoice from?";
        public static readonly string ClaimDetails = "Claim Details";
        public static readonly string SameMultiDayInvoiceDates = "A multi-day invoice cannot have the same start date and end date.";
        public static readonly string NoProvidersAvailable = "No provider results found in this Zip Code. Please edit the Zip Code below, or keep typing to add a new provider or search for online providers.";
        public static readonly string WhattypeofvisitwasitQ = "What type of visit was it?";
        public static readonly string InvoiceType = "Invoice Type";
        public static readonly string InvoiceDate = "Invoice Date";

        public static readonly string TotalInvoiceAmount = "Total Invoice Amount";
        public static readonly string Medium = "Medium";
        public static readonly string Findyourprovider = "Find Your Provider";
        /// <summary>
        /// HaveMoreThanOneQ, HaveMorethan1InvoiceQ and the opening of DocumentQuestionsText ask the
        /// same question in three separate literals with different wording.
        /// </summary>
        public static readonly string HaveMorethan1InvoiceQ = "Have More than 1 Invoice?";
        /// <summary>
        /// The same sentence appears again inside DocumentQuestionsText, so an edit here does not
        /// change that copy.
        /// </summary>
        public static readonly string Ifyouhavemoethanoneinvoice = "Only one invoice can be accepted per claim submission. Once you've finished this claim, please start a new one for each additional invoice.";

        /// <summary>
        /// SingleOrderorVetVisit holds "Single Day", which pairs with MultiDayHospitalStay as the
        /// two invoice-type choices listed together here.
        /// </summary>
        public static readonly string SingleOrderorVetVisit = "Single Day";
        public static readonly string MultiDayHospitalStay = "Multi-day Hospital Stay";

        public static readonly string PetClaimForms = "Pet Claim Form(s)";
        public static readonly string LoginFailed = "Login Failed";
        public static readonly string Pleasetryagain = "Please try again.";
        /// <summary>
        /// Failed and Yourusernameandorpasswordareincorrect are two separate login-failure texts
        /// with different wording. Each call site shows whichever field it reads.
        /// </summary>
        public static readonly string Yourusernameandorpasswordareincorrect = "Your username and/or password are incorrect. Please try again.";
        public static readonly string ForgotUsername = "Forgot Username";
        public static readonly string ForgotUsernameQ = "Forgot your username?";
        public static readonly string ForgotPassword = "Forgot Password";
        public static readonly string ForgotPasswordQ = "Forgot your password?";
        public static readonly string RegisterforTalnoRen = "Register for TalnoRen";
        public static readonly string Youvesuccessfullycreatedanaccount = "You’ve successfully created an account. Please check your email for a confirmation link to complete your TalnoRen registration.";
        public static readonly string ConfirmEmailAddress = "Confirm Email Address";
        public static readonly string BacktoLoginA = "Back to Login";
        /// <summary>
        /// aBacktoLogin and BacktoLoginA hold identical text as separate fields.
        /// </summary>
        public static readonly string aBacktoLogin = "Back to Login";
        public static readonly string Whereshoudlweemailpassword = "Enter the email address used to register, and we'll send you a link to reset your password.";
        public static readonly string Whereshoudlweemailusername = "Enter the email address used to register, and we'll send your username to you.";
        /// <summary>
        /// Fingerprint, TouchId, Passcode and FaceId are method names that can fill the {0} item of
        /// Byenablingfingerprint and ByenablingfingerprintTitle.
        /// </summary>
        public static readonly string EnableFingerprintLogin = "Enable Fingerprint Login";
        public static readonly string Fingerprint = "Fingerprint";
        public static readonly string TouchId = "Touch ID";
        public static readonly string Passcode = "Passcode";
        public static readonly string FaceId = "Face ID";
        public static readonly string Later = "Later";
        public static readonly string Confirm = "Confirm";
        public static readonly string CLAIMS = "CLAIMS";



        public static readonly string PolicyCanceled = "Your policy has been closed.";
        public static readonly string CanceledQuestions = "\nPlease contact us if you have questions.";
        public static readonly string PaymentsPolicyCanceled = "Your policy has been closed. Billing information cannot be updated at this time. If you have questions, please give us a call at";

        public static readonly string Uploaded = "Upload Successful";
        public static readonly string DocumentsUploaded = "Your documents have been uploaded successfully.";

        public static readonly string ConfirmFingerprint = "Authenticate to continue.";
        public static readonly string NoThanks = "No Thanks";
        /// <summary>
        /// Needs one argument for {0}. For example, string.Format(Byenablingfingerprint, FaceId)
        /// gives "Face ID will be enabled after you login using your username and password."
        /// </summary>
        public static readonly string Byenablingfingerprint = "{0} will be enabled after you login using your username and password.";
        /// <summary>
        /// Takes one argument for {0}. For example, passing Touch ID gives "Do you want to allow
        /// TalnoRen to use Touch ID?". If string.Format gets no argument, it throws a
        /// FormatException.
        /// </summary>
        public static readonly string ByenablingfingerprintTitle = "Do you want to allow TalnoRen to use {0}?";
        /// <summary>
        /// Several capitalised names hold mixed-case text: SUBMIT is "Submit", SIGNIN is "Sign In"
        /// and NEXT is "Next". CONTINUE duplicates Continue as a separate field.
        /// </summary>
        public static readonly string Email = "Email";
        public static readonly string EmailAddress = "Email Address";
        public static readonly string SUBMIT = "Submit";
        public static readonly string SIGNIN = "Sign In";
        public static readonly string NEXT = "Next";
        public static readonly string CONTINUE = "Continue";
        /// <summary>
        /// Needs two arguments: {0} is the email address, which sits between spaces after
        /// "entered", and {1} is the number placed before the final period. Calling string.Format
        /// with only one argument throws FormatException because index 1 has no value.
        /// </summary>
        public static readonly string ForgotUsernameSuccessMsg = "Please check the email you entered {0} to retrieve your username. You will only receive an email if there is a valid account associated with the email address you entered. If you do not get the email or do not have access to this account, please call our contact center at {1}.";
        /// <summary>
        /// Has the same two-item shape as ForgotUsernameSuccessMsg: {0} is the email and {1} is the
        /// number, and both arguments are required.
        /// </summary>
        public static readonly string ForgotPasswordSuccessMsg = "Instructions have been sent to the email address you entered {0}. You will only receive an email if there is a valid account associated with the email address you entered. If you do not get the email or do not have access to this account, please call our contact center at {1}.";
        public static readonly string AllSet = "All Set!";
        public static readonly string PrivacyPolicy = "Privacy Policy";
        public static readonly string TermsofUse = "Terms of Use";
        public static readonly string Underwriting = "Underwriting";

        // User Registration/Login Changes
        public static readonly string UnderwritingAlertHeading = "Underwriting & Administration";
        /// <summary>
        /// The whole disclosure is one literal with no braces, so it contains no format items to
        /// fill.
        /// </summary>
        public static readonly string UnderwritingAlertCopy = "Pet health insurance is administered by Brightpaw Animal Cover Agency, LLC and underwritten by one of the licensed insurers of American Modern Insurance Group, Inc., including American Modern Home Insurance Company d/b/a in CA as American Modern Insurance Company(Lic.No 2222 - 8), and American Southern Home Insurance Company";
        public static readonly string FirstName = "First Name";
        public static readonly string LastName = "Last Name";
        public static readonly string ChooseaPassword = "Choose a Password";
        public static readonly string ConfirmYourPassword = "Confirm Your Password";

        // Invoice page
        public static readonly string WhenwasthevisitQ = "When was the visit?";
        public static readonly string WhatwasfullinvoiceamtQ = "What was the full invoice amount?";
        public static readonly string Thetotalisthefull = "This is the total amount of the invoice (includes taxes, discounts, shipping, etc.) whether you are claiming the items or not. This helps us correctly match the invoice to your claim.";
        public static readonly string InvoiceAmount = "Invoice Amount";
        /// <summary>
        /// CLOSE holds "Close" in mixed case, and Closed is the past-tense status.
        /// </summary>
        public static readonly string CLOSE = "Close";
        public static readonly string Closed = "Closed";

        //Password reset success message
        public static readonly string UserNotFoundError = "No user found with the email.";
        /// <summary>
        /// Takes one argument. For example, string.Format(Usernameis, "user42") gives "Your
        /// Username is user42".
        /// </summary>
        public static readonly string Usernameis = "Your Username is {0}";
        public static readonly string ResetPasswordError = "Unable to reset Password, Please try again.";
        public static readonly string PleaseCheckEmailPassword = "Please check your email to complete your password reset.";

        /// <summary>
        /// This is a char, not a string. CurrencySymbol + "12.50" concatenates to "$12.50", but
        /// adding it to a number does arithmetic on its character code 36. For example,
        /// CurrencySymbol + 12.5m gives 48.5, and CurrencySymbol + '5' gives an int. Converting the
        /// amount to a string first keeps the + a concatenation.
        /// </summary>
        public static readonly char CurrencySymbol = '$';

        // MVVM

        public static readonly string PickingPhotoNotSupported = "Picking photos is not supported on this device";
        public static readonly string NotSupported = "Not Supported";

        /// <summary>
        /// BadParse is a short title, and Theamountisnotlegible is the matching detail for an
        /// amount that could not be read.
        /// </summary>
        public static readonly string BadParse = "Bad Parse";
        public static readonly string Theamountisnotlegible = "The amount is not legible";

        public static readonly string UploadedClaimForm = "Uploaded Claim Form";
        /// <summary>
        /// UploadedInvoice holds "Review Invoice Page", not an "Uploaded" wording.
        /// </summary>
        public static readonly string UploadedInvoice = "Review Invoice Page";

        /// <summary>
        /// Takes a position and a total. For example, string.Format(XofN, 2, 5) gives "2 of 5".
        /// </summary>
        public static readonly string XofN = "{0} of {1}";
        /// <summary>
        /// Takes a pet name and uses a straight apostrophe, so string.Format(IsThisRoversQFormat,
        /// "Max") gives "Is this Max's claim form?". ZalrivioPlanText uses a curly one, so the two
        /// do not match character for character.
        /// </summary>
        public static readonly string IsThisRoversQFormat = "Is this {0}'s claim form?";
        /// <summary>
        /// The space before "\n" stays at the end of the first line when the text is shown.
        /// </summary>
        public static readonly string IsThisLegible = "Is this page part of your single invoice \nand is it clear and legible?";
        /// <summary>
        /// NoRemovePage and YesItsClear are the two answers to IsThisLegible. YesItsClear holds
        /// "Yes - Upload Page", which names the action rather than saying the page is clear.
        /// </summary>
        public static readonly string NoRemovePage = "No - Remove Page";

        public static readonly string RemovePage = "Remove Page";
        public static readonly string OkRemovePage = "Ok - Remove Page";
        public static readonly string YesItsClear = "Yes - Upload Page";
        public static readonly string IsThisPageClaimForm = "Is this page a claim form?";
        public static readonly string IsThisPageInvoice = "Is this your invoice?";
        public static readonly string IsThisSameInvoice = "Is this part of the same invoice document?\nRemember, we can only accept one complete invoice per claim submission.";
        public static readonly string IsThisLegibleNoBarcode = "We couldn't read the claim form barcode — don't worry, this happens occasionally. Is this document legible?";
        public static readonly string IsThisStateFraudPage = "Is this the State-mandated Fraud Warning page?";
        public static readonly string StateFraudPageNotNecessary = "The State-mandated Fraud Warning page is for your records only. It is not required to submit your claim.";
        public static readonly string WhichpetisthisforQ = "Which pet is this for?";
        /// <summary>
        /// NOSELECTPET holds "No, Select Pet" in mixed case. YES and Yes hold the same text as
        /// separate fields.
        /// </summary>
        public static readonly string NOSELECTPET = "No, Select Pet";
        public static readonly string YES = "Yes";
        /// <summary>
        /// The value is lower case and equals the field's name, unlike the display text around it.
        /// </summary>
        public static readonly string noname = "noname";
        public static readonly string Addanotherpage = "Add another page";
        public static readonly string Addanotherform = "Add another form";
        public static readonly string STARTANEWCLAIM = "Start A New Claim";
        public static readonly string GetClaimForm = "Get Claim Form";
        public static readonly string DownloadClaimForm = "Download Claim Form";
        public static readonly string AddPet = "Add Pet";
        /// <summary>
        /// AddPet and ADDPET differ only in case, and AddNewPet further down adds the word New.
        /// Each is its own field.
        /// </summary>
        public static readonly string ADDPET = "ADD PET";
        public static readonly string Near = "Near";
        public static readonly string In = "In";
        public static readonly string Change = "Change";
        public static readonly string Image = "Image";
        public static readonly string Provider = "Provider";
        public static readonly string Pleasereviewyourclaiminformation = "Almost there! Please confirm that everything below is correct and then submit your claim.";
        /// <summary>
        /// InvoiceDateC and TotalInvoiceC hold the same labels as InvoiceDate and TotalInvoice with
        /// a trailing colon and no space after it.
        /// </summary>
        public static readonly string InvoiceDateC = "Invoice Date:";
        public static readonly string TotalInvoiceC = "Total Invoice:";
        public static readonly string TotalInvoice = "Total Invoice";
        public static readonly string Documents = "Documents";
        public static readonly string InvoiceFiles = "Invoice File(s)";
        public static readonly string NoDocuments = "No Documents";
        public static readonly string EditDetails = "Edit Details";
        public static readonly string InvoiceProvider = "Invoice Provider";
        public static readonly string PetDetails = "Pet Details";
        public static readonly string EditPets = "Edit Pets";
        public static readonly string ClaimsubmittedE = "Claim Submitted!";
        public static readonly string Startanotherclaim = "Start Another Claim";
        public static readonly string SUBMITCLAIM = "Submit Claim";
        public static readonly string BACKTOHOME = "Back to Home";

        /// <summary>
        /// Ends with "via" and no trailing space, as does WerehardatworkNoClaimsCreated. Joining
        /// MyClaimsP needs a space: Werehardatwork + " " + MyClaimsP ends with "via My Claims.".
        /// </summary>
        public static readonly string Werehardatwork = "We're hard at work pawing through your documents to get this processed as soon as possible. You can check your claim progress via";
        public static readonly string WerehardatworkNoClaimsCreated = "We received your documents but were unable to set your claim up automatically. Don't worry, we're hard at work pawing through the pages and will set your claim up for processing within the next business day. You can check your claim progress via";
        public static readonly string MyClaimsP = "My Claims.";

        //pet info page
        public static readonly string Confirmation = "Confirmation";
        /// <summary>
        /// The "\n\n" makes a blank line before the note on retailers.
        /// </summary>
        public static readonly string Ifyourenotseeing = "If you don't see your provider when searching, you may need to change the search Zip Code. We search for existing providers within our database.\n\nIf your provider is a retailer, updating the search location is not necessary.";

        /// <summary>
        /// EnterCityState holds "Enter Zip Code".
        /// </summary>
        public static readonly string EnterCityState = "Enter Zip Code";
        public static readonly string UPDATE = "Update";
        public static readonly string CANCEL = "Cancel";
        /// <summary>
        /// SpcHypSpc holds a hyphen with a space on each side, for joining two values such as "A -
        /// B". Dash further down holds the hyphen alone.
        /// </summary>
        public static readonly string SpcHypSpc = " - ";

        public static readonly string SearchingNearZipCodeC = "Searching in Zip Code:";
        /// <summary>
        /// Each cancel prompt has two answers: the Confirm* field goes ahead with cancelling and
        /// the CancelCancel* field backs out. ConfirmCancelClaim and ConfirmCancelUpload hold the
        /// same text, as do CancelCancelClaim and CancelCancelUpload.
        /// </summary>
        public static readonly string CancelClaimConfirmation = "Are you sure you want to cancel this claim?\n\nThis action cannot be undone. Any progress you've made will be lost.";
        public static readonly string ConfirmCancelClaim = "Yes, Cancel";
        public static readonly string ConfirmCancelUpload = "Yes, Cancel";
        public static readonly string CancelCancelClaim = "No, Go Back";
        public static readonly string CancelCancelUpload = "No, Go Back";

        public static readonly string CancelUploadTitle = "Cancel File Upload";
        public static readonly string CancelUploadConfirmation = "Are you sure you want to cancel this file upload?\n\nThis action cannot be undone. Any progress you've made will be lost.";

        /// <summary>
        /// ActiveClaims and ActiveClaimsTitle hold identical text as separate fields.
        /// </summary>
        public static readonly string ActiveClaims = "Active Claims";
        public static readonly string ViewDetails = "View Details";
        public static readonly string WhichPolicy = "Which policy would you like to view?";
        public static readonly string HowCanWe = "How can we help you?";
        public static readonly string CallOrChatWith = "Our Customer Care Team can be reached by phone or email.";
        public static readonly string CallforSupport = "Phone Support";
        public static readonly string LiveChat = "LiveChat";
        public static readonly string StartChat = "Start Chat";
        public static readonly string OrSendusAmessage = "Send Us a Message";
        public static readonly string SendMessage = "Send Message";
        public static readonly string YourMessageHas = "Your message has been sent";
        public static readonly string AnZalrivioSupport = "A member of our Customer Care Team will respond as soon as possible.";
        public static readonly string ThanksforChoosing = "Thanks for choosing Brightpaw.";

        /// <summary>
        /// SendingMessage, Sending, FetchingData and PostingData are short progress texts. Only
        /// Sending ends with an ellipsis.
        /// </summary>
        public static readonly string SendingMessage = "Sending Message";
        public static readonly string Sending = "Sending...";

        public static readonly string FetchingData = "Fetching Data";

        public static readonly string PostingData = "Posting Data";

        public static readonly string ZalrivioCustomerService = "Brightpaw Customer Service";
        public static readonly string SendUsAnEmail = "Send us an email at";

        public static readonly string PetDetailPageTitle = "Pet Detail";


        /// <summary>
        /// MemberSince holds the same text as ZalriviodSince, not the word "Member".
        /// </summary>
        public static readonly string MemberSince = "Zalriviod Since";
        public static readonly string ZalriviodSince = "Zalriviod Since";
        public static readonly string CoverageSummary = "Coverage Summary";
        public static readonly string ViewPolicyAndChangeCoverage = "View policy and change coverage";
        public static readonly string ActiveClaimsTitle = "Active Claims";
        public static readonly string ViewAllClaims = "View All Claims";
        public static readonly string SubmitDocuments = "Submit documents";
        public static readonly string PreExistingConditionsTitle = "Pre-existing Conditions";
        public static readonly string FirstNotedTitle = "First Noted";
        public static readonly string ConditionTitle = "Condition";
        /// <summary>
        /// The three coverage-begins labels go with the waiting-period headings below. Reduce14Days
        /// is a parenthesised note that can follow any of them.
        /// </summary>
        public static readonly string AccidentCoverageBegins = "Accident Coverage Begins";
        public static readonly string IllnessCoverageBegins = "Illness Coverage Begins";
        public static readonly string OrthopedicCoverageBegins = "Orthopedic Coverage Begins";
        public static readonly string Reduce14Days = "(Can be reduced to 14 days)";
        public static readonly string PolicyStartWaitingPeriodEndDates = "Policy Start & Waiting Period End Dates";
        public static readonly string WaitingPeriodEndDates = "Waiting Period End Dates";


        /// <summary>
        /// Fields prefixed EditPet_ label one pet form. EditPet_SpayedNeuteredYesLabel and
        /// EditPet_SpayedNeuteredNoLabel repeat Yes and No as separate fields, so the form's
        /// answers can be reworded without touching the general ones.
        /// </summary>
        public static readonly string EditPet_NewPetInformation = "New Pet Information";
        public static readonly string CustomizeYourZalrivio = "Customize Your Brightpaw Plan for:";
        public static readonly string Yes = "Yes";
        public static readonly string No = "No";
        public static readonly string EditPet_DescriptionBanner = "Tell Us About Your New Pet";
        public static readonly string EditPet_NameLabel = "Name";
        public static readonly string EditPet_SpeciesTypeLabel = "Species";
        public static readonly string EditPet_SexTypeLabel = "Sex";
        public static readonly string EditPet_SpayedNeuteredLabel = "Spayed / Neutered?";
        public static readonly string EditPet_SexTypeMaleLabel = "Male";
        public static readonly string EditPet_SexTypeFemaleLabel = "Female";
        public static readonly string EditPet_SpeciesTypeDogLabel = "Dog";
        public static readonly string EditPet_SpeciesTypeCatLabel = "Cat";
        public static readonly string EditPet_SpayedNeuteredYesLabel = "Yes";
        public static readonly string EditPet_SpayedNeuteredNoLabel = "No";
        public static readonly string EditPet_BreedSelectionLabel = "Breed";
        public static readonly string EditPet_AgeSelectionLabel = "Age";
        public static readonly string EditPet_Vet12MonthVisitLabel = "This pet has been to the vet within the last 12 months";
        public static readonly string EditPet_SelectBreedPlaceHolderDefault = "Select a breed";
        /// <summary>
        /// EditPet_SelectBreedPlaceHolderSpecies holds "Select a species", while
        /// EditPet_SelectBreedPlaceHolderDefault holds "Select a breed". The two names differ only
        /// in their last word.
        /// </summary>
        public static readonly string EditPet_SelectBreedPlaceHolderSpecies = "Select a species";


        public static readonly string SelectCoverage_Customize = "Customize";
        public static readonly string SelectCoverage_PageTitle = "Customize Policy";
        public static readonly string SelectCoverage_PageBanner = "Estimate reflects most popular coverage but may be adjusted.";
        public static readonly string SelectCoverage_MonthlyTotalLabel = "Projected monthly total";
        /// <summary>
        /// SelectCoverage_WellnessRewardsTotalLabel holds "Wellness:" with a colon, the same text
        /// as Wellness further down.
        /// </summary>
        public static readonly string SelectCoverage_WellnessRewardsTotalLabel = "Wellness:";


        /// <summary>
        /// The limit, deductible and percentage panels each have three fields: a PanelTitle, a
        /// PanelBanner with the explanation and a Choose…Title heading. The prescription panel
        /// instead has a title, an OptionText and a banner.
        /// </summary>
        public static readonly string SelectCoverage_ReimbursementPanelTitle = "Annual Reimbursement Limit";
        public static readonly string SelectCoverage_ReimbursementPanelBanner = "The maximum amount Brightpaw will reimburse you each year";
        public static readonly string SelectCoverage_ChooseLimitTitle = "Choose Your Reimbursement Limit";

        public static readonly string SelectCoverage_DeductiblePanelTitle = "Annual Deductible";
        public static readonly string SelectCoverage_DeductiblePanelBanner = "The portion you’ll pay each year before Brightpaw reimburses you";
        public static readonly string SelectCoverage_ChooseDeductibleTitle = "Choose Your Deductible";

        public static readonly string SelectCoverage_ReimbursementPercentagePanelTitle = "Reimbursement Percentage";
        public static readonly string SelectCoverage_ReimbursementPercentagePanelBanner = "What Brightpaw will reimburse you after you’ve met your deductible";
        public static readonly string SelectCoverage_ChooseReimbursementPercentageTitle = "Choose Your Reimbursement Percentage";

        public static readonly string SelectCoverage_PrescriptionDrugCovearagePanelTitle = "Prescription Drug Coverage";
        public static readonly string SelectCoverage_PrescriptionDrugCovearageOptionText = "(Optional but recommended)";
        public static readonly string SelectCoverage_PrescriptionDrugCovearagePanelBanner = "Reimburses for medications prescribed by your veterinarian for covered conditions. Subject to deductible, annual reimbursement limit, and Terms and Conditions.";

        /// <summary>
        /// IncludeAt and SelectCoverage_PerMonth carry no edge spaces, so a price goes between them
        /// with spaces. For example, IncludeAt + " " + CurrencySymbol + "5.00 " +
        /// SelectCoverage_PerMonth gives "Include at $5.00 per month".
        /// </summary>
        public static readonly string SelectCoverage_IncludeAt = "Include at";
        public static readonly string SelectCoverage_PerMonth = "per month";
        public static readonly string SelectCoverage_NoPlan = "No Plan";

        /// <summary>
        /// SelectCoverage_InsuranceTotalLabel, ReviewNewCoverage_InsuranceLabel and
        /// Common_InsuranceTotalLabel all hold "Insurance:" as three independent fields.
        /// </summary>
        public static readonly string SelectCoverage_InsuranceTotalLabel = "Insurance:";

        public static readonly string Dash = "-";

        public static readonly string Total = "Total";
        public static readonly string New = "New";
        public static readonly string Current = "Current";

        public static readonly string SelectCoverage_WellnessRewardsPanelTitle = "Wellness Rewards";
        public static readonly string SelectCoverage_WhyDontISeeAllOptions = "Why don't I see all options?";
        public static readonly string SelectCoverage_WhyDontISeeAllOptionsPopUpText = "For existing pets, you may only decrease coverage via TalnoRen. You may not increase coverage. Increasing coverage means resetting your policy, and pre-existing conditions may become a factor. This can only be done with a Customer Care Representative who will review the process with you.";
        public static readonly string SelectCoverage_WellnessRewardsPanelBanner = "The maximum amount Brightpaw will reimburse you for routine care costs at 100% up to the selected limit.";
        public static readonly string SelectCoverage_WellnessRewardsChooseLimitTitle = "Choose Your Wellness Rewards Limit";
        public static readonly string SelectCoverage_WellnessRewardsIncreaseLimitTitle = "Increase Your Wellness Rewards Limit";
        public static readonly string SelectCoverage_WellnessRewardsIncreaseLimitExplanation = "You may only increase Wellness Rewards on TalnoRen at this time.";
        /// <summary>
        /// SelectCoverage_WellnessRewardsDatePeriodLabel is all lower case, while
        /// SelectCoverage_MonthlyTotalLabel capitalises its first word. Otherwise the two hold the
        /// same words.
        /// </summary>
        public static readonly string SelectCoverage_WellnessRewardsDatePeriodLabel = "projected monthly total";
        /// <summary>
        /// SelectCoverage_ContactTextLabel equals SelectCoverage_ContactTextLabelCompleteList +
        /// SelectCoverage_ContactTextLabelCall. Putting
        /// SelectCoverage_ContactTextLabelIncreaseCoverage between those two gives the longer
        /// sentence, and each piece ends in a space so it joins without extra separators.
        /// </summary>
        public static readonly string SelectCoverage_ContactTextLabel = "For a complete list of options call Brightpaw at ";
        public static readonly string SelectCoverage_ContactTextLabelCompleteList = "For a complete list of options ";
        public static readonly string SelectCoverage_ContactTextLabelCall = "call Brightpaw at ";
        public static readonly string SelectCoverage_ContactTextLabelIncreaseCoverage = "or to increase coverage ";
        /// <summary>
        /// This literal equals Pets15PhoneNumber. The two are edited separately.
        /// </summary>
        public static readonly string ZalrivioPhoneNumber = "(800) 555-0100";

        public static readonly string PolicyStartDate = "Policy Start Date:";
        public static readonly string PolicyRenewalDate = "Policy Renewal Date:";
        /// <summary>
        /// CoverageAmount_IsCurrentText holds the same "Current" as Current, as a separate field.
        /// </summary>
        public static readonly string CoverageAmount_IsCurrentText = "Current";

        public static readonly string SelectCoverage_WellnessRewardsUnavailable = "Wellness Rewards Unavailable to Add or Change at this Time";
        public static readonly string WellnessRewardsUnavailable = "Wellness Rewards Unavailable";
        public static readonly string WellnessRewardsUnavailableTalnoRen = "Your policy is in the renewal period and Wellness Rewards is not available via TalnoRen.";
        /// <summary>
        /// The phone number is written into this literal, so changing CustCareNumber does not
        /// change the number shown here.
        /// </summary>
        public static readonly string WellnessRewardsUnavailableRenewal = "If you would like to add Wellness rewards, you can do so by updating your renewal policy or giving us a call at (800) 555-0199";

        public static readonly string WellnessRewardsBackpayRequired = "Wellness Rewards Back-pay Required";
        /// <summary>
        /// Takes one argument, placed inside the parentheses after "existing policy". The text ends
        /// with "at ", so a phone number is appended after formatting. For example,
        /// string.Format(WellnessRewardsDesc, startText) + ZalrivioPhoneNumber.
        /// </summary>
        public static readonly string WellnessRewardsDesc = "To add/increase Wellness Rewards now requires a one-time back-payment for all months to the start of your existing policy ({0}). Because Wellness Rewards is a non-insurance benefit, it is not prorated. If you would rather add Wellness Rewards at your renewal, please proceed without it and give us a call at ";
        public static readonly string TotalWellnessBackpayment = "Total One-time Wellness Back-payment";
        public static readonly string TotalBackPaymentDueDesc = "This is the total one-time back-payment due today for all pets whose Wellness Rewards were changed.";

        public static readonly string WellnessRewardsforRoutineCare = "Wellness Rewards for Routine Care";
        /// <summary>
        /// WellnessRewardsPopupDesc ends with "\n\n" and ReimbursableItems ends with "\n". Joining
        /// WellnessRewardsPopupDesc + ReimbursableItems + WellnessRewardsPopupPoints therefore
        /// gives a paragraph, a blank line, a heading line and then the list.
        /// </summary>
        public static readonly string WellnessRewardsPopupDesc = "Wellness Rewards is our flexible, supplementary, non-insurance benefit that reimburses for routine care and can be purchased in addition to your accident and illness plan. Funds are available the day of sign up and you are reimbursed 100% up to the annual limit that you select.\n\n";
        public static readonly string ReimbursableItems = "Reimbursable Items\n";
        /// <summary>
        /// Each item starts with "•" and two tabs, and items are separated by "\n". The last item
        /// has no trailing newline, so nothing extra follows it.
        /// </summary>
        public static readonly string WellnessRewardsPopupPoints = "•\t\tRoutine veterinary visits\n•\t\tGrooming\n•\t\tTraining classes\n•\t\tVaccinations\n•\t\tSpay/neuter surgery\n•\t\t& much more";
        public static readonly string GotIt = "Got It";

        /// <summary>
        /// ThisWaitingPeriod and ReviewNewCoverage_WaitingPeriodBanner hold the same footnote text.
        /// The leading "*" marks it as the note for an asterisked label.
        /// </summary>
        public static readonly string ThisWaitingPeriod = "* This waiting period can be waived down to 14 days";

        public static readonly string ChangeCoverage = "Change Coverage";
        public static readonly string LearnMore = "Learn More";
        public static readonly string Policy = "Policy";
        public static readonly string UPDATERENEWALPOLICY = "Update Renewal Policy";
        public static readonly string AtRenewal = "At Renewal";
        public static readonly string WhatDoesMean = "What does this mean?";
        public static readonly string YourRenewalDate = "Your Renewal Date:";
        public static readonly string CurrentPolicy = "Current Policy";
        public static readonly string UPDATECURRENTPOLICY = "Update Current Policy";
        public static readonly string CurrentPolicyDescription = "Changes made to your current policy go into effect immediately and will be reflected at your next billing date. You cannot add or change Wellness Rewards for your current policy. If you would like to add Wellness Rewards, you can do so by updating your policy at renewal or giving us a call. Be aware that rates are subject to change at renewal. A renewal notice will be emailed to you beforehand.";

        public static readonly string AccidentAndIllness = "Accident & Illness Coverage";
        public static readonly string AccidentAndIllnessPlan = "Accident and Illness Plan";
        public static readonly string AccidentOnlyPlan = "Accident Only Plan";

        public static readonly string YourAreWithin = "Your renewal is coming up soon. When do you want changes to take effect?";
        public static readonly string YourAreClose = "You Are Too Close to Renewal to Make Changes";
        public static readonly string WhatDoesThisMean = "What does this mean?";
        /// <summary>
        /// The five-day window is written into this text and again into PolicyWithinRenewalPeriod,
        /// so a different window means editing both literals.
        /// </summary>
        public static readonly string WhatDoesThisMeanDescription1 = "Your policy is renewing within five days. Changes cannot be made via TalnoRen at this time.";
        /// <summary>
        /// Ends with "at " so that a phone number can be appended directly.
        /// </summary>
        public static readonly string WhatDoesThisMeanDescription2 = "If you would like to make changes to your renewal, please come back after your renewal date or give us a call at ";

        public static readonly string SelectCoverage_WellnessRewardsToolTip = "Wellness Rewards is our flexible, supplementary, non-insurance benefit that reimburses for routine care and can be purchased in addition to your accident and illness plan. Funds are available the day of sign up and you are reimbursed 100% up to the annual limit that you select.\n\nRoutine veterinary visits\nGrooming\nTraining classes\nVaccinations\nSpay/neuter surgery\n& much more";

        public static readonly string PaymentError = "There was an issue with your payment. Please update your payment information above or contact us.";


        public static readonly string RemovePet = "Remove Pet";

        public static readonly string CancelChanges = "Cancel Changes";

        public static readonly string AddNewPet = "Add New Pet";
        /// <summary>
        /// ChangeCoverageDefaultErrorTitle and PayrollDeductErrorTitle hold the same title text.
        /// </summary>
        public static readonly string ChangeCoverageDefaultErrorTitle = "Unable to Process Request Online";
        public static readonly string ChangeCoverageDefaultErrorMessage = "Your pet has a coverage type that cannot be changed via the mobile app, we apologize for this inconvenience.";
        /// <summary>
        /// Ends with "\n", so an appended phone number starts on its own line.
        /// </summary>
        public static readonly string ChangeCoveragePleaseContact = "To change coverage, please give us a call at \n";

        /// <summary>
        /// The pending-changes, failed-billing and payroll-deduct errors each come as a *Title and
        /// *Message pair that go together in one prompt.
        /// </summary>
        public static readonly string PendingChangesErrorTitle = "Your Policy has Pending Changes";
        public static readonly string PendingChangesErrorMessage = "We detected that your policy has pending changes. You cannot make additional changes at this time.";

        public static readonly string FailedBillingErrorTitle = "Payment Error";
        public static readonly string FailedBillingErrorMessage = "We detected that there was an issue with your most recent payment. You cannot make changes at this time.";

        public static readonly string PayrollDeductErrorTitle = "Unable to Process Request Online";
        public static readonly string PayrollDeductErrorMessage = "We are unable to adjust policies that utilize payroll deduct via TalnoRen at this time, we apologize for this inconvenience.";

        public static readonly string ConfirmNewPayment = "Confirm new payment and purchase";
        public static readonly string TotalInsurance = "Total Insurance:";
        public static readonly string UnableToContinue = "Unable to Continue";
        public static readonly string NoChangesDetectedErrorMessage = "You have not made any changes to your policy yet. Please adjust your coverage or add a pet before continuing.";

        public static readonly string DiscountSavings = "Discount Savings:";
        public static readonly string Wellness = "Wellness:";
        public static readonly string TotalWellness = "Total Wellness:";
        public static readonly string NewMonthlyTotal = "New monthly total for coverage on all pets";
        public static readonly string TotalMonthlyPremium = "Total Monthly Premium Effective xx/xx/xx";
        /// <summary>
        /// Takes two arguments: {0} is a word for the billing period and {1} is date text, for
        /// example one formatted with DisplayDateFormat. string.Format(TotalModalityPremiumFormat,
        /// "Monthly", dateText) gives "Total Monthly Premium Effective " followed by that date
        /// text.
        /// </summary>
        public static readonly string TotalModalityPremiumFormat = "Total {0} Premium Effective {1}";

        public static readonly string CreditForReducedPlan = "Credit for Reduced Plan:";
        public static readonly string ProratedDiscount = "Prorated Discount:";
        public static readonly string TodaysCredit = "Today’s Credit";
        public static readonly string OneTimeCredit = "One time credit for changes to Rover’s coverage.";
        public static readonly string CreditDetails = "Credit Details";
        public static readonly string Frequency = "Frequency:";
        public static readonly string Method = "Method:";
        public static readonly string Scheduled = "Scheduled";
        public static readonly string EditPayment = "Edit Payment Preferences";
        public static readonly string IUnderstand = "I Understand My Coverage Changes and New Policy Payment Totals";
        /// <summary>
        /// The split TermsAndConditions1 to TermsAndConditions8 fields hold this agreement wording
        /// again in pieces. Editing one version does not change the other.
        /// </summary>
        public static readonly string TermsAndConditions = "Please confirm that you have reviewed updates to your policy and that you understand your plan and payment changes. By selecting Confirm Purchase you acknowledge that you have read the Privacy Agreement and agree to the Brightpaw Animal Cover Terms and Conditions and the Brightpaw Payment Terms.You agree to be billed automatically for your policy per your existing payment schedule and method. ";
        public static readonly string CONFIRMPURCHASE = "Confirm Purchase";

        public static readonly string SaveForLater = "Save for later";
        public static readonly string PerMonth = "Per Month";
        public static readonly string OneTime = "One Time";
        public static readonly string TotalDueToday = "Total Due Today";
        public static readonly string Select = "Select";
        public static readonly string Finalize = "Finalize";
        public static readonly string BackToReviewCoverage = "Back to Review Coverage";
        public static readonly string FinalizeChanges = "Finalize Changes";
        public static readonly string NewMonthlyPayment = "New Monthly Payment";
        public static readonly string MonthlyTotal = "Monthly total";
        public static readonly string BillingFee = "Billing Fee";
        public static readonly string AdjustthePlan = "Personalize Your Plan For:";
        public static readonly string DirectDeposit = "Direct Deposit";
        public static readonly string InsuranceFirstBillCreditDisclaimer = "Includes prorated insurance and reduced plan credits.";

        public static readonly string AddaPicture = "Add a Picture";
        public static readonly string PoptionalP = "(optional)";


        /// <summary>
        /// TermsAndConditions1 ends with "\n\n", and TermsAndConditions2 ends with a space. Pieces
        /// 3 to 7 have no space at either end, so plain concatenation would give "Privacy
        /// Agreementand agree to the", and the joiner must add a space between them. Piece 8 starts
        /// with the period, so no space goes before it.
        /// </summary>
        public static readonly string TermsAndConditions1 = "Please confirm that you have reviewed updates to your policy and that you understand your plan and payment changes. \n\n";

        public static readonly string TermsAndConditions2 = "By selecting Confirm Purchase you acknowledge that you have read the ";
        /// <summary>
        /// TermsAndConditions3, TermsAndConditions5 and TermsAndConditions7 each hold only a
        /// document title, separate from the wording around them.
        /// </summary>
        public static readonly string TermsAndConditions3 = "Privacy Agreement";
        public static readonly string TermsAndConditions4 = "and agree to the";
        public static readonly string TermsAndConditions5 = "Brightpaw Animal Cover Terms and Conditions";
        public static readonly string TermsAndConditions6 = "and the";
        public static readonly string TermsAndConditions7 = "Brightpaw Payment Terms";
        public static readonly string TermsAndConditions8 = ". You agree to be billed automatically for your policy per your existing payment schedule and method.";

        /// <summary>
        /// HideWellness holds a message about a coverage type that cannot be changed, close to
        /// ChangeCoverageDefaultErrorMessage, and does not mention wellness.
        /// </summary>
        public static readonly string HideWellness = "Your pet has a coverage type that connot be changed via TalnoRen, we apologize for this inconvenience.";
        public static readonly string SummaryOfYour = "Summary of Your Plan Updates";
        public static readonly string YouAddedIn = "You added Indy as a New Pet";
        /// <summary>
        /// YouHaveAddedWellness and StartdateAndWaiting carry their own "• " prefix. Adding the
        /// separate bullet field to them would show two bullets.
        /// </summary>
        public static readonly string YouHaveAddedWellness = "• You’ve added wellness which will be available upon backpay";
        public static readonly string StartdateAndWaiting = "• Start date and waiting periods will begin today";
        public static readonly string YourPayments = "Your Payments and Credits";
        public static readonly string CoverageUpdatedFor = "Coverage updated for";
        /// <summary>
        /// TermsAnd holds the same text as CoverageUpdatedFor, "Coverage updated for", not wording
        /// about terms.
        /// </summary>
        public static readonly string TermsAnd = "Coverage updated for";



        #region -- Properties --

        #region -- SelectCoverage --
        public static readonly string ReviewNewCoverage_PageTitle = "Review New Coverage";
        public static readonly string ReviewNewCoverage_PageBanner = "Select a Pet to Review Plan";
        public static readonly string ReviewNewCoverage_AccidentIllnessCoverageTitle = "Accident & Illness Coverage";
        public static readonly string ReviewNewCoverage_CostSummaryTitle = "Plan Summary";
        public static readonly string ReviewNewCoverage_InsuranceLabel = "Insurance:";
        public static readonly string ReviewNewCoverage_InsuranceTotalLabel = "Insurance Total:";
        public static readonly string ReviewNewCoverage_OptionalRxLabel = "Optional Rx Coverage:";
        public static readonly string ReviewNewCoverage_WellnessRewardsLabel = "Wellness Rewards:";
        public static readonly string ReviewNewCoverage_LearnMoreText = "Learn More";
        public static readonly string ReviewNewCoverage_WaitingPeriodBanner = "* This waiting period can be waived down to 14 days";
        /// <summary>
        /// Ends in "for" with no trailing space, so a pet name is joined with a space: "Total per
        /// month for" + " " + name.
        /// </summary>
        public static readonly string ReviewNewCoverage_TotalPerMonth = "Total per month for";
        public static readonly string ReviewNewCoverageConfirm_PageTitle = "Confirm Add'l Coverage";
        #endregion --- SelectCoverage ---
        #endregion -- Properties --


        /// <summary>
        /// Starts with a right single quote so it can follow a pet name directly. For example,
        /// "Max" + ZalrivioPlanText gives "Max’s Brightpaw Plan".
        /// </summary>
        public static readonly string ZalrivioPlanText = "’s Brightpaw Plan";
        /// <summary>
        /// PageLink holds "View Details", the same as ViewDetails.
        /// </summary>
        public static readonly string PageLink = "View Details";

        public static readonly string ReviewUpdatedPolicyDocuments = "Review Updated Policy Documents";

        /// <summary>
        /// MessageReadStatus holds "Unread", the same as the const Unread. Only the const can be
        /// used as a switch case label.
        /// </summary>
        public static readonly string MessageReadStatus = "Unread";

        public static readonly string EndDate = "End Date";

        public static readonly string Common_StartAndWaitPeriodTitle = "Start Date and Wait Periods";

        public static readonly string Common_InsuranceTotalLabel = "Insurance:";

        public static readonly string StartDate = "Start Date";

        /// <summary>
        /// Loading, Downloading, Saving and Recalculating end in an ellipsis. Uploading also breaks
        /// onto a second line with "\n".
        /// </summary>
        public static readonly string Loading = "Loading...";
        public static readonly string Downloading = "Downloading...";
        public static readonly string Uploading = "Uploading image...\nThis may take a moment.";
        public static readonly string Saving = "Saving...";
        public static readonly string Recalculating = "Recalculating...";

        public static readonly string DefaultError = "We were unable to complete this action. Please check your connection and try again. If the problem persists, contact us.";

        /// <summary>
        /// PolicyStartDateWithoutColon and PolicyRenewalDateWithoutColon are PolicyStartDate and
        /// PolicyRenewalDate without the trailing colon.
        /// </summary>
        public static readonly string PolicyStartDateWithoutColon = "Policy Start Date";

        public static readonly string PolicyRenewalDateWithoutColon = "Policy Renewal Date";

        public static readonly string PolicyDocuments = "Policy Documents";

        public static readonly string YourDocuments = "Your Documents";

        /// <summary>
        /// Select_Document_Print holds "Select Document to Download".
        /// </summary>
        public static readonly string Select_Document_Print = "Select Document to Download";

        public static readonly string UploadDocument = "Use this option to upload orthopedic report cards, medical history, or other information. We will receive everything within the next business day.";
        public static readonly string UploadDocumentTitle = "Upload Documents";
        public static readonly string UsethisOptionFor = "Use this option for:";
        /// <summary>
        /// The list items end with a period and carry no bullet. The bullet field holds "•" alone,
        /// so a line is built as bullet + " " + item, for example "• Appeals.".
        /// </summary>
        public static readonly string OrthopedicReportCards = "Orthopedic Report Cards.";
        public static readonly string MedHistory = "Medical history.";
        public static readonly string SupportingRecords = "Supporting records for claims.";
        public static readonly string Appeals = "Appeals.";
        public static readonly string bullet = "•";
        public static readonly string SendDocToZalrivio = "Send Documents to Brightpaw";
        /// <summary>
        /// Chooseto has no trailing space, so Chooseto + " " + Share gives "Choose to Share", and
        /// the same works with Print.
        /// </summary>
        public static readonly string Chooseto = "Choose to";
        public static readonly string Share = "Share";
        public static readonly string Print = "Print";
        public static readonly string UnableToPickeFile = "Unable to select your file, please try again.";
        public static readonly string CameraError = "We were unable to complete this action. Please go to your phone settings and make sure the Brightpaw Animal Cover application has permission to access your camera.";

        /* Send Documents */
        public static readonly string DocSpanSt = "Need to start a new claim? Please use the ";
        public static readonly string SACLink = "Submit a Claim ";
        public static readonly string DocSpanEd = "feature for fastest processing.";
        /// <summary>
        /// <value>"unable to navigate to Submit A Claim Page." </value>
        /// </summary>
        public static readonly string NavigationError = "unable to navigate to Submit A Claim Page.";


        /* Payments */
        public static readonly string Payments = "Payments";
        public static readonly string Payment = "Payment";
        public static readonly string AccountBilling = "Account Billing";
        public static readonly string Reimbursement = "Reimbursement";
        public static readonly string CallForDetailsSetup = "Call for details and to set up:";
        public static readonly string CallForBilling = "For help with billing, call us at:";
        /// <summary>
        /// Environment.NewLine is a run-time property, "\r\n" on Windows and "\n" on other
        /// platforms, so this text cannot be a const. The second line begins with the space after
        /// the break.
        /// </summary>
        public static readonly string CallForBillingPayroll = "For help with billing, contact your" + System.Environment.NewLine + " organization's HR representative or call us at:";
        /// <summary>
        /// This is the only field here that is not readonly or const, so any code can assign it,
        /// and later reads return the new value. PleaseCall, PolicyWithinRenewalPeriod and
        /// WellnessRewardsUnavailableRenewal hold a number in their own literal and do not follow
        /// this field.
        /// </summary>
        public static string CustCareNumber = "(800) 555-0199";
        public static readonly string ChangeToBankTransfer = "Change to Direct Deposit";
        public static readonly string AccountMailingAddress = "Your Account Mailing Address";
        public static readonly string ChangeToCheckPayment = "Change to Check Payment";
        public static readonly string ReimbursementMethod = "Reimbursement Method:";
        public static readonly string CheckStandardMail = "Check via Standard Mail";
        /// <summary>
        /// PaymentSchedule holds "Next Payment Due".
        /// </summary>
        public static readonly string PaymentSchedule = "Next Payment Due";
        public static readonly string PolicyRenewal = "Policy Renewal";
        public static readonly string MonthlyPayment = "Monthly Payment";
        public static readonly string UseDifferentCreditCard = "Use a Different Credit Card";
        public static readonly string SelectYear = "Select Year";
        public static readonly string SelectMonth = "Select Month";
        /// <summary>
        /// The number is written into this literal and does not follow CustCareNumber.
        /// </summary>
        public static readonly string PleaseCall = "There was an issue trying to process your request.  Please call Brightpaw at (800) 555-0199.";

        public static readonly string EditCard = "Edit Card";

        public static readonly string BankAccount = "Bank Account";
        public static readonly string EditAccount = "Edit Account";
        public static readonly string EditAddress = "Edit Address";
        public static readonly string PromotionalText = "Save 5 % by Changing your Payment Method to a Checking Account";

        public static readonly string ReviewSubmitYourDocuments = "Review & Submit Your Documents";
        public static readonly string ReplacewithPhoto = "Replace with photo";
        public static readonly string Replacefromfiles = "Replace from files";
        public static readonly string AddAnotherDocument = "Add Another Document";


        public static readonly string UpdateReimbursement = "Update Reimbursement";
        public static readonly string ChooseYourBank = "Choose your bank";
        public static readonly string AccountNumber = "Account Number";
        public static readonly string RoutingNumber = "Routing Number";
        public static readonly string SaveChanges = "Save Changes";
        public static readonly string CheckPaymentReimbursements = "Check Payments are Mailed to Your Account Mailing Address";
        public static readonly string SaveYourChanges = "Save your reimbursement decision here. You can update your mailing address anytime in your account settings. Checks are mailed to your most recently updated address.";
        public static readonly string ConfirmThisUpdate = "Please Confirm this update";
        public static readonly string AgreetoReceiveClaims = "I Agree to Receive Claim Reimbursement Checks to the Mailing Address Above";

        public static readonly string UpdateBillingMethod = "Update Billing Method";
        public static readonly string UpdateCreditCard = "Update Credit Card";
        public static readonly string UpdateBillingAddress = "Update Billing Address";

        public static readonly string ReEnterCreditCardNumber = "Re-enter Card Number";

        public static readonly string ExpirationDate = "Expiration Date";
        /// <summary>
        /// SecurityCode holds "CVV". SecurityCodeText3Digit and SecurityCodeText4Digit differ in
        /// digit count and in the side of the card they name.
        /// </summary>
        public static readonly string SecurityCode = "CVV";
        public static readonly string SecurityCodeText3Digit = "3-digit code on the back of your card";
        public static readonly string SecurityCodeText4Digit = "4-digit code on the front of your card.";
        public static readonly string Nickname = "Nickname";
        public static readonly string SameAsMailingAddress = "Same as Mailing Address";
        public static readonly string StreetAddress = "Street Address";
        public static readonly string ApartmentSuite = "Apartment or Suite";
        public static readonly string City = "City";
        public static readonly string ZipCode = "Zip Code";
        /// <summary>
        /// This text holds both a phone number and the five-day window in its own literal, separate
        /// from CustCareNumber and WhatDoesThisMeanDescription1.
        /// </summary>
        public static readonly string PolicyWithinRenewalPeriod = "Your policy is renewing within five days. An address change cannot be made via TalnoRen at this time. Please try again after your renewal date or contact us at (800) 555-0199 for help. We are sorry for the inconvenience.";


        /* GridIcons */
        public static readonly string NEWCLAIM = "NEW CLAIM";
        /// <summary>
        /// A "\n" splits a tile label onto two lines; NEWCLAIM, MYPETS, COVERAGE and CONTACT have
        /// none and stay on one line. Several texts differ from the field names: DOCUMENTS holds
        /// "POLICY\nDOCUMENTS", PAYMENTS holds "PAYMENT\nSETTINGS" and ACCOUNT holds
        /// "ADDRESS\n&amp; ACCOUNT".
        /// </summary>
        public static readonly string CLAIMSTATUS = "CLAIM\nSTATUS";
        public static readonly string CLAIMFORMS = "CLAIM\nFORMS";
        public static readonly string MYPETS = "MY PETS";
        public static readonly string DOCUMENTS = "POLICY\nDOCUMENTS";
        public static readonly string PAYMENTS = "PAYMENT\nSETTINGS";
        public static readonly string COVERAGE = "COVERAGE";
        public static readonly string ACCOUNT = "ADDRESS\n& ACCOUNT";
        public static readonly string CONTACT = "CONTACT";
        public static readonly string SENDDOCUMENTS = "SEND\nDOCUMENTS";

        /* Json Converter */
        public static readonly string fromdate = "fromdate";
        /// <summary>
        /// These values are all lower case. An ordinal comparison is case-sensitive, so "fromDate"
        /// or "FromDate" would not equal fromdate unless a case-insensitive comparison is used.
        /// </summary>
        public static readonly string todate = "todate";
        public static readonly string invert = "invert";

        #region -- OtherStuff --

        public static readonly string SuccessEYourpolicyhas = "Success! Your policy has been updated.";
        public static readonly string Oops = "Oops";

        /// <summary>
        /// ChangetoCheque, AddNewBankItem and UpdateBankItem hold their own names with no spaces,
        /// like the other key-like values. Code that matches on them depends on this exact text.
        /// </summary>
        public static readonly string ChangetoCheque = "ChangetoCheque";
        public static readonly string AddNewBankItem = "AddNewBankItem";
        public static readonly string UpdateBankItem = "UpdateBankItem";
        #endregion -- OtherStuff --
        //Managing personal Information
        public static readonly string MyAccount = "My Account";
        /// <summary>
        /// AdditionalPolicyholders holds the singular "Additional Policyholder".
        /// </summary>
        public static readonly string AdditionalPolicyholders = "Additional Policyholder";
        public static readonly string CalltoChangeName = "Call to change Name, Email or Additional Policyholders";
        public static readonly string UsernameError = "Please Enter Valid Username";
        public static readonly string PasswordConfirmError = "Your password entries do not match.";
        public static readonly string CurrentPasswordError = "Please enter correct password.";
        public static readonly string Address = "Address";
        public static readonly string ChangePassword = "Change Password";
        public static readonly string YourCurrentpassword = "Current Password";
        public static readonly string ChooseNewPassword = "Choose a New Password";
        public static readonly string ConfirmNewPassword = "Confirm Your New Password";
        public static readonly string ChangeAddress = "Change Address";
        public static readonly string YourCurrentAddress = "Current Mailing Address";
        public static readonly string EnterNewAddress = "Enter a New Mailing Address";
        public static readonly string AddressChangeImpactPremium = "Please note that a change of address may result in a change to your policy cost due to the average veterinary costs in your new area.";
        public static readonly string ContinueReview = "Continue to Review";
        public static readonly string State = "State";
        public static readonly string Save = "Save";
        /// <summary>
        /// SameAsBillingAddress holds "Billing Address: Same as Mailing Address".
        /// SameAsMailingAddress holds only "Same as Mailing Address".
        /// </summary>
        public static readonly string SameAsBillingAddress = "Billing Address: Same as Mailing Address";
        public static readonly string CurrentBillingAddress = "Current Billing Address";
        public static readonly string NewBillingAddress = "New Billing Address";
        public static readonly string ReviewYourPolicy = "Please Review Updated Policy Cost";
        public static readonly string NewAddressImpactPremium = "Because of your new address, your policy cost has changed. Please reach out if you have any questions.";
        public static readonly string CurrentMonthlyPayment = "Current Monthly Payment";
        public static readonly string QuestionsCall = "Questions? Call";
        public static readonly string AmountDueToday = "Amount Due Today";
        public static readonly string NewPremiumAcceptance = "I accept my new payment amount and agree to pay the amount due today with my payment method on file.";
        public static readonly string ConfirmSubmit = "Confirm & Submit";
        public static readonly string ClaimsOverview = "Claims Overview";
        public static readonly string ClaimsForArchivedPets = "Claims for Previously Insured Pets";
        public static readonly string ClaimFormError = "No Claim form found";

        public static readonly string StoragePermissionError = "Please provide storage permission to proceed further.";
        public static readonly string SomethingWentWrong = "Something went wrong, Please try again.";

        //RegistrationMessages
        public static readonly string UserAlreadyExists = "An account with this user name has already been registered";
        /// <summary>
        /// UserNameAlreadyExists and RegistrationError append Resources.Config.ContactNumber once,
        /// at type initialization, as LockedOut does. Each keeps the number read at that moment.
        /// </summary>
        public static readonly string UserNameAlreadyExists = "We cannot find a policy with the email that was entered, or this email address has already been registered. Please make sure you entered the email address where you receive emails from Brightpaw Animal Cover. If you have any questions please call us at " + Resources.Config.ContactNumber;
        public static readonly string RegistrationError = "Oops.  Something went wrong on our end while setting up your account. To complete setup please give us a call at " + Resources.Config.ContactNumber;
        #region -- PageConstants --
        #region -- AppMain, GetClaimFormModel and GetInvoiceAndClaimFormView messages--

        /// <summary>
        /// These three values equal their field names. Where one is used as a key between a sender
        /// and a receiver, both should reference this field so that the texts stay identical.
        /// </summary>
        public static readonly string GetInvoiceModelMsg = "GetInvoiceModelMsg";
        public static readonly string GetClaimFormModelMsg = "GetClaimFormModelMsg";
        public static readonly string CapturedPhotoMsg = "CapturedPhotoMsg";


        #endregion
        #endregion -- PageConstants --

        #region -- QuestionMark --

        public static readonly string FinalizePolicyUpdates = "Finalize Policy Updates";
        /// <summary>
        /// Ends with ": ", so Important + FinalizePolicyDesc reads "Important: Once coverage is
        /// reduced, …" with no extra separator.
        /// </summary>
        public static readonly string Important = "Important: ";
        public static readonly string FinalizePolicyDesc = "Once coverage is reduced, you will not be able to increase coverage in the future without re-underwriting, which will reset your waiting periods and may lead to pre-existing conditions.";

        #endregion -- QuestionMark --

        #region -- AddPayment --
        public static readonly string PaymentInformation = "Payment Information";
        public static readonly string CheckingAccount = "Checking Account";
        public static readonly string CreditCard = "Credit Card";
        public static readonly string CardNumber = "Card Number";
        #endregion -- AddPayment --

        #region -- AddNewPet --
        public static readonly string NewPetAgreement = "New Pet Agreement";
        /// <summary>
        /// NewPetAgreement and NewPetAgreements differ in wording, "Agreement" against
        /// "Acknowledgments", not just in number.
        /// </summary>
        public static readonly string NewPetAgreements = "New Pet Acknowledgments";

        public static readonly string BenefitsOfAddingPetBeforeRenewalTitle = "Benefits of Adding a Pet Before Renewal";
        public static readonly string BenefitsOfAddingPetBeforeRenewalDescription = "Adding a pet before renewal allows waiting periods to begin immediately so they’ll be covered sooner.";

        public static readonly string PreRenewalPolicyDifferencesTitle = "Pre-renewal Policy Differences";
        /// <summary>
        /// The three pre-renewal descriptions are separate paragraphs under
        /// PreRenewalPolicyDifferencesTitle, numbered in the order they read.
        /// </summary>
        public static readonly string PreRenewalPolicyDifferencesDescription1 = "All insured pets are part of the same policy number and billing schedule. Your new pet’s premium is subject to change at renewal.";
        public static readonly string PreRenewalPolicyDifferencesDescription2 = "There will be a pro-rated insurance premium due on the day you add your new pet. Your new pet’s premium will be billed at the same time as your other pets after that.";
        public static readonly string PreRenewalPolicyDifferencesDescription3 = "If Wellness Rewards is selected, back-payments to the start of your existing policy are required. If you would rather avoid back-payments, you can add Wellness Rewards at renewal.";

        public static readonly string BringingNewPuppyOrKittenTitle = "Bringing a new puppy or kitten home?";
        public static readonly string BringingNewPuppyOrKittenDescription = "Pets must be in your home and at least six weeks of age to enroll.";

        #endregion -- AddNewPet --

        #region -- NavigationMenu --

        /// <summary>
        /// Each confirmation ends with a period and names the item that was updated. MessageSent is
        /// the shortest of the set.
        /// </summary>
        public static readonly string BankAccountUpdated = "Bank Account has been updated.";
        public static readonly string BillingAddressUpdated = "Billing Address has been updated.";
        public static readonly string AddressUpdated = "Address has been updated.";
        public static readonly string UserNameUpdated = "User Name has been updated.";
        public static readonly string CreditCardUpdated = "Credit Card has been updated.";
        public static readonly string ReimbursementMethodUpdated = "Reimbursement Method has been updated.";
        public static readonly string PasswordUpdated = "Password has been updated.";
        public static readonly string PhoneNumberUpdated = "Phone Number has been updated.";
        public static readonly string MessageSent = "Message sent.";

        #endregion -- NavigationMenu --

        #region -- PhotoPicker --

        /// <summary>
        /// NetworkError and UnabletoConnect are alternative titles, NetworkConnectionDescription is
        /// the body and TryAgain is the retry button.
        /// </summary>
        public static readonly string NetworkError = "Network Error";
        public static readonly string UnabletoConnect = "Unable to Connect";
        public static readonly string NetworkConnectionDescription = "The network connection seems to be offline. Please check your connection and try again.";
        public static readonly string TryAgain = "Try Again";

        public static readonly string AppOfflineExplanationText = "TalnoRen and the Brightpaw Animal Cover app are currently offline. Fear not! We're working like dogs to get our systems back up soon. Thank you for your patience.";

        #endregion -- PhotoPicker --

        #region -- PageOneInstructions --

        /// <summary>
        /// None of these fragments carries edge spaces. Joining PleaseSubmit, OneInvoice, And,
        /// OneClaimForm and QuickestProcessing with single spaces gives "Please submit one invoice
        /// and one claim form per pet for quickest processing."
        /// </summary>
        public static readonly string PleaseSubmit = "Please submit";
        public static readonly string OneInvoice = "one invoice";
        public static readonly string And = "and";
        public static readonly string OneClaimForm = "one claim form per pet";

        public static readonly string QuickestProcessing = "for quickest processing.";
        /// <summary>
        /// Retake and UseImage are the two answers to ImageisClear.
        /// </summary>
        public static readonly string Retake = "Retake";
        public static readonly string UseImage = "Use Image";
        public static readonly string ImageisClear = "Is your invoice image clear?";

        public static readonly string QuickestWay = "This is the quickest way to begin your claim. Please make sure you have the information below before continuing.";
        /// <summary>
        /// DiagnosisTitle and DiagnosisBody form one heading-and-text pair on the instruction page.
        /// </summary>
        public static readonly string DiagnosisTitle = "Diagnosis or Reason for Visit for Each Pet";
        public static readonly string DiagnosisBody = "We need to know which pets you’re submitting a claim for and their diagnosis or reason for visit. You’ll provide this after uploading your invoice.";
        public static readonly string OtherDocumentQuestions = "Other document questions?";
        #endregion -- PageOneInstructions --

        #region -- DocumentInstructions --

        /// <summary>
        /// PleaseUpload + " " + OneInvoice + " " + PerClaim gives "Please Upload only one invoice
        /// per claim submission.", with spaces supplied by the joiner.
        /// </summary>
        public static readonly string PleaseUpload = "Please Upload only";
        public static readonly string PerClaim = "per claim submission.";
        /// <summary>
        /// The four list items that follow have no bullet and no final period, so the caller adds
        /// any marker.
        /// </summary>
        public static readonly string CompleteInvoice = "A complete invoice includes:";
        public static readonly string ItemizedBreakdown = "An itemized breakdown of charges";
        public static readonly string TaxesAndDiscounts = "Taxes and discounts";
        public static readonly string TotalCharges = "Total amount of all charges";
        public static readonly string AllPages = "All pages (even if they are blank)";
        public static readonly string DocumentQuestions = "Document questions?";
        /// <summary>
        /// The sections are separated by "\n\n", with "\n\n\n" before "Other Documents?". The
        /// invoice question and rule here repeat HaveMoreThanOneQ and Ifyouhavemoethanoneinvoice as
        /// a separate copy.
        /// </summary>
        public static readonly string DocumentQuestionsText = "More than one invoice?\n\nOnly one invoice can be accepted per claim submission. Once you've finished this claim, please start a new one for each additional invoice.\n\n\nOther Documents?\n\nWe no longer require claim forms if you submit through the mobile app.\nIf you need to send additional documents, please use the Send Documents option. Submitting additional documents through Submit a Claim will delay your claim.";
        #endregion -- DocumentInstructions --

        #region -- PageTwo --

        public static readonly string SelectPet = "Select Pet";
        public static readonly string SelectAllPets = "Select all pets";
        /// <summary>
        /// SelectAllPets + " " + ClaimingOnInvoice gives "Select all pets for which you are
        /// claiming on this invoice."
        /// </summary>
        public static readonly string ClaimingOnInvoice = "for which you are claiming on this invoice.";
        /// <summary>
        /// NextAddDx and NextPet are alternative labels for the forward button on the same step.
        /// </summary>
        public static readonly string NextAddDx = "Next - Add Pet Diagnosis";
        public static readonly string Diagnosis = "Diagnosis";
        public static readonly string NextPet = "Next Pet";
        /// <summary>
        /// NotSeeingDx is the question and SearchInBoxAbove its answer, shown as a pair below the
        /// diagnosis search.
        /// </summary>
        public static readonly string NotSeeingDx = "Not seeing your diagnosis?";
        public static readonly string SearchInBoxAbove = "Search in the box above for more diagnosis options.";

        #endregion -- PageTwo --

        //StartANewClaim
        public static readonly string CaptureFileName = "capture.jpg";
    }
}
