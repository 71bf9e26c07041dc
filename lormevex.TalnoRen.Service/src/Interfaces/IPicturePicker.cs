/*
 * Declares one asynchronous call that returns a picked image as raw bytes.
 */
using System.Threading.Tasks;

namespace lormevex.TalnoRen.Service.Interfaces
{
    public interface IPicturePicker
    {
        Task<byte[]> GetImage();
    }

}
