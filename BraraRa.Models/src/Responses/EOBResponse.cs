/*
 * Carries an EOB document as a raw byte array.
 */
namespace BraraRa.Models.Responses
{
    public class EOBResponse
    {
        public byte[] EOBBytes { get; set; }

    }
}
