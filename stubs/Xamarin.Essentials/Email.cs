// Stand-in for Xamarin.Essentials' Email: opens the phone's mail composer. The device is the phone stand-in, which sets
// Composer when it starts (it shows the mail); with no device there is no composer.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Email
    {
        public static Func<EmailMessage, Task> Composer { get; set; }

        public static Task ComposeAsync(EmailMessage message) =>
            (Composer ?? throw new NotSupportedException("no phone: no mail composer"))(message);
    }
}
