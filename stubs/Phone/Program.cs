// The phone stand-in's program: starts the app in a Phone and takes the user's commands from standard input, one a
// line, until "quit" or the end of the input; the screen is printed after each.
using System;
using Xamarin.Forms;

namespace PhoneStandIn
{
    static class Program
    {
        static int Main()
        {
            using var phone = new Phone();
            try
            {
                phone.Start(CreateApp);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"the app did not start: {e.GetBaseException().Message}");
                return 1;
            }
            phone.Serve(Console.In, Console.Out, Console.IsInputRedirected);
            return 0;
        }

        static Application CreateApp()
        {
            return new lormevex.TalnoRen.Mobile.App();
        }
    }
}
