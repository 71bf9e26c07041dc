// Part of the phone stand-in: the platform's IPicturePicker (004), the photo library; the user answers with "file PATH".
using System.IO;
using System.Threading.Tasks;
using lormevex.TalnoRen.Service.Interfaces;

namespace PhoneStandIn
{
    sealed class PhonePicturePicker : IPicturePicker
    {
        readonly Phone phone;

        public PhonePicturePicker(Phone phone) => this.phone = phone;

        public async Task<byte[]> GetImage()
        {
            var path = await DeviceServices.Ask(phone, DialogKind.File, "Pick a photo");
            return path == null ? null : File.ReadAllBytes(path);
        }
    }
}
