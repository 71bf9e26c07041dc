/*
 * Declares symmetric encryption in which the caller obtains AES-256 key material and passes it to
 * both Encrypt and Decrypt, plus conversions between bytes and text.
 */
namespace lormevex.TalnoRen.Service.Interfaces
{
    public interface ICrypto
    {
        byte[] GetAes256KeyMaterial();
        byte[] Encrypt(byte[] plainText, byte[] keyMaterial);
        byte[] Decrypt(byte[] cipherText, byte[] keyMaterial);
        string ByteArrayToString(byte[] data);
        byte[] StringToByteArray(string text);
    }
}
