/*
 * Contract for claim submission: entering the flow and uploading a named file's bytes as an
 * invoice or claim, with a bool result.
 */
using lormevex.TalnoRen.Domain.Resources;
using System.Threading.Tasks;

namespace lormevex.TalnoRen.Mobile.Services.Interfaces
{
    public interface ISubmitAClaimService
    {
        Task<bool> UploadFileData(string fileName, byte[] data, InvoiceOrClaim invoiceOrClaim, bool insertAndGoBack = false);

        Task EnterSubmitAClaim();

    }
}
