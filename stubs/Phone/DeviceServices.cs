// Part of the phone stand-in: the device's side of the stand-in plugins (e-mail, file and photo picking, the camera)
// and the platform services that a phone's app project registers in DependencyService.
using System.Linq;
using System.Threading.Tasks;
using lormevex.TalnoRen.Service.Interfaces;
using Xamarin.Forms;

namespace PhoneStandIn
{
    static class DeviceServices
    {
        public static void Install(Phone phone)
        {
            Xamarin.Essentials.Email.Composer = message =>
            {
                phone.Print($"-- email to {string.Join(", ", message.To ?? Enumerable.Empty<string>())}: {message.Subject}\n{message.Body}");
                return Task.CompletedTask;
            };
            Xamarin.Essentials.FilePicker.Picker = what => Ask(phone, DialogKind.File, what);
            Xamarin.Essentials.MediaPicker.Picker = what => Ask(phone, DialogKind.File, what);
            Plugin.FilePicker.CrossFilePicker.Picker = what => Ask(phone, DialogKind.File, what);
            Plugin.Media.CrossMedia.Camera = what => Ask(phone, DialogKind.Camera, what);
            PhoneCameraView.Phone = phone;
            DependencyService.RegisterSingleton<IShare>(new PhoneShare(phone));
            DependencyService.RegisterSingleton<IPicturePicker>(new PhonePicturePicker(phone));
            DependencyService.RegisterSingleton<IAuthenticationHelperService>(new PhoneAuthenticationHelper());
            Acr.UserDialogs.UserDialogs.Instance = new PhoneUserDialogs(phone.Dialogs);
        }

        /// <summary>Opens the file picker or the camera and gives the path the user answers with, or null when cancelled.</summary>
        public static async Task<string> Ask(Phone phone, DialogKind kind, string what)
        {
            var answer = await phone.Dialogs.Show(new Dialog { Kind = kind, Title = what });
            return answer.Ok ? answer.Text : null;
        }
    }
}
