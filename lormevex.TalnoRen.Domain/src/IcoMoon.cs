/*
 * Maps readable names to single characters from the Unicode Private Use Area. These characters
 * show a glyph only when the text is drawn with a font that assigns glyphs to those code points.
 * Every field is static, so callers read them straight off the type and use them as display text,
 * and no instance holds any state.
 */
namespace lormevex.TalnoRen.Domain
{
    public class IcoMoon
    {
        /// <summary>
        /// The empty public constructor adds nothing, since every member is static and the type
        /// name alone reaches them.
        /// </summary>
        public IcoMoon()
        {
        }

        //Main Icons that we will ever use
        public static readonly string IMIconCardSecurity = "\ue900";
        /// <summary>
        /// The fields are static readonly rather than const, so they are set during type
        /// initialization and cannot serve as attribute arguments or switch case labels.
        /// </summary>
        public static readonly string IMErrorAlert = "\ue901";
        public static readonly string IMEye = "\ue902";
        public static readonly string IMEyeSlash = "\ue903";
        public static readonly string IMFingerprint = "\ue904";
        public static readonly string IMFolderOpen = "\ue905";
        public static readonly string IMForward = "\ue906";
        public static readonly string IMHelp = "\ue907";
        public static readonly string IMHelpPurple = "\ue946";
        public static readonly string IMAccount = "\ue908";
        public static readonly string IMBillingPayments = "\ue909";
        public static readonly string IMCalendar = "\ue90a";
        public static readonly string IMCamera = "\ue90b";
        public static readonly string IMChangeCoverage = "\ue90c";
        public static readonly string IMArrowAltCircleRight = "\ue90d";
        public static readonly string IMCheckboxChecked = "\ue90e";
        public static readonly string IMCheckoxUnchecked = "\ue90f";
        public static readonly string IMCheckmarkCircle = "\ue910";
        public static readonly string IMCircleCheck = "\ue911";
        public static readonly string IMClaimForm = "\ue912";
        /// <summary>
        /// Each field currently has its own code point, and reusing one would make two names draw
        /// the same glyph.
        /// </summary>
        public static readonly string IMClaimFormPart2 = "\ue913";
        public static readonly string IMClaimFormPart3 = "\ue914";
        public static readonly string IMComment = "\ue915";
        public static readonly string IMContactUs = "\ue916";
        public static readonly string IMDocs = "\ue917";
        public static readonly string IMEdit = "\ue918";
        public static readonly string IMAlert = "\ue919";
        public static readonly string IMEmail = "\ue91a";
        public static readonly string IMEnlarge = "\ue91b";
        public static readonly string IMForm = "\ue91c";
        public static readonly string IMImage = "\ue91d";
        public static readonly string IMInvoice = "\ue91e";
        public static readonly string IMInvoicePart2 = "\ue91f";
        public static readonly string IMInvoicePart3 = "\ue920";
        public static readonly string IMMyPets = "\ue927";
        public static readonly string IMNewClaim = "\ue928";
        public static readonly string IMPauseCircle = "\ue929";
        public static readonly string IMPaymentBank = "\ue92a";
        public static readonly string IMPhone = "\ue92b";
        public static readonly string IMPinMap = "\ue92c";
        public static readonly string IMRemove = "\ue92e";
        public static readonly string IMReview = "\ue949";
        public static readonly string IMSearch = "\ue94a";
        public static readonly string IMStatus = "\ue94b";
        public static readonly string IMUpdateDocs = "\ue94c";
        public static readonly string IMPlusSquare = "\ue94d";
        public static readonly string IMRadio = "\ue92d";
        public static readonly string IMWindowClose = "\ue94e";
        public static readonly string IMRadioSelected = "\ue92f";
        public static readonly string IMStep = "\ue930";
        public static readonly string IMStep1 = "\ue931";
        public static readonly string IMStep2 = "\ue932";
        public static readonly string IMStep3 = "\ue933";
        public static readonly string IMStep4 = "\ue934";
        public static readonly string IMStep5 = "\ue935";
        public static readonly string IMStepActive = "\ue936";
        public static readonly string IMStep1Active = "\ue937";
        public static readonly string IMStep2Active = "\ue938";
        public static readonly string IMStep3Active = "\ue939";
        public static readonly string IMStep4Active = "\ue93a";
        public static readonly string IMStep5Active = "\ue93b";
        public static readonly string IMChevronDown = "\ue93c";
        public static readonly string IMChevronUp = "\ue93d";
        public static readonly string IMCheckPad = "\ue93f";
        public static readonly string IMPencil = "\ue940";
        public static readonly string IMAddPet = "\ue941";
        public static readonly string IMFaceId = "\ue942";
        public static readonly string IMLittleX = "\ue943";
        public static readonly string IMDiagnosisForm = "\ue93e";
        public static readonly string IMDiagnosisFormPart2 = "\ue944";
        public static readonly string IMDiagnosisFormPart3 = "\ue945";
        public static readonly string IMSendDocuments = "\ue948";
        public static readonly string IMPolicyDocuments = "\ue947";





    }
}
