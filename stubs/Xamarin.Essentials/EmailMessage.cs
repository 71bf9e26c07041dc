// Stand-in for Xamarin.Essentials' EmailMessage: the fields a mail composer opens with.
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public List<string> To { get; set; }
    }
}
