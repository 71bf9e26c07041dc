// The phone stand-in (the host): plays an Android phone for a Xamarin.Forms app. It sets Forms' platform services, runs
// the app's main thread, shows the current page as text and takes the user's commands (see the README's list); it also
// plays the device for dialogs, the camera, file picking, e-mail, calls, sharing and the fingerprint reader.
// Xamarin.Forms keeps its platform in static state, so one Phone at a time runs in a process.
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    public sealed class Phone : IDisposable
    {
        public const int ScreenWidth = 360;
        public const int ScreenHeight = 640;
        static readonly string[] touches = { "tap", "type", "toggle", "pick" };
        static readonly string[] answers = { "ok", "cancel", "answer", "file", "photo" };

        readonly List<string> notices = new List<string>();
        List<Page> appeared = new List<Page>();
        Screen shown = new Screen();

        public Phone()
        {
            // The phone's locale: the app's customers are in the United States; numbers with two decimals, as an en-US
            // phone's culture data has them, whatever this machine's ICU gives.
            var culture = new CultureInfo("en-US");
            culture.NumberFormat.NumberDecimalDigits = 2;
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentCulture = culture;
            // Its clock: a US phone's, on New York time, whatever this machine's time zone (the TZ variable is read anew).
            Environment.SetEnvironmentVariable("TZ", "America/New_York");
            TimeZoneInfo.ClearCachedData();
            Loop = new MainLoop(e => Print($"! crash: {Describe(e)}"));
            Device.PlatformServices = new PhonePlatform(this);
            Device.Info = new PhoneDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            PageDialogs.Subscribe(this, Dialogs);
            DeviceServices.Install(this);
        }

        /// <summary>How long "wait TEXT" waits for its text.</summary>
        public TimeSpan WaitLimit { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>How long a command may keep the main thread busy.</summary>
        public TimeSpan CommandLimit { get; set; } = TimeSpan.FromSeconds(60);

        public MainLoop Loop { get; }

        public DialogModel Dialogs { get; } = new DialogModel();

        public Application App { get; private set; }

        /// <summary>True once "quit" was given or the app quit.</summary>
        public bool Quitted { get; private set; }

        /// <summary>
        /// Creates the app on the main thread, starts it (OnStart) and shows its first page; gives the screen.
        /// </summary>
        public string Start(Func<Application> createApp)
        {
            Loop.Invoke(() =>
            {
                App = createApp();
                App.SendStart();
                return true;
            }, CommandLimit);
            return Settled();
        }

        /// <summary>Runs one command line; gives what the screen shows after it.</summary>
        public string Run(string command)
        {
            var parts = command.Trim().Split(new[] { ' ' }, 2);
            var verb = parts[0].ToLowerInvariant();
            var argument = parts.Length > 1 ? parts[1].Trim() : "";
            if (verb == "quit")
            {
                Quitted = true;
                return "bye";
            }
            if (verb == "wait")
                return Wait(argument);
            // A user interaction: as the platform's activity does on each touch, it keeps the app's session alive.
            if (verb == "back" || touches.Contains(verb) || answers.Contains(verb))
                lormevex.TalnoRen.Mobile.Services.SessionService.Instance.ExtendSession();
            string problem;
            try
            {
                problem = Loop.Invoke(() => Execute(verb, argument), CommandLimit);
            }
            catch (TimeoutException e)
            {
                problem = e.Message;
            }
            catch (Exception e)
            {
                problem = $"crash: {Describe(e.InnerException ?? e)}";
            }
            if (problem != null)
                Print("! " + problem);
            return Settled();
        }

        /// <summary>Gives what the screen shows now.</summary>
        public string Screen() => Settled();

        /// <summary>
        /// Shows the screen, then runs the commands read from <paramref name="input"/>, one a line, showing the screen
        /// after each, until "quit" or the end of the input. With <paramref name="echo"/> each command is shown first.
        /// </summary>
        public void Serve(System.IO.TextReader input, System.IO.TextWriter output, bool echo)
        {
            output.WriteLine(Screen());
            string line;
            while (!Quitted && (line = input.ReadLine()) != null)
            {
                if (string.IsNullOrWhiteSpace(line))
                    continue;
                if (echo)
                    output.WriteLine("> " + line.Trim());
                output.WriteLine(Run(line));
                output.Flush();
            }
        }

        /// <summary>Shows <paramref name="notice"/> (a dialled number, a composed e-mail, a crash) with the next screen.</summary>
        public void Print(string notice)
        {
            lock (notices)
                notices.Add(notice);
        }

        public void Quit() => Quitted = true;

        public void Dispose()
        {
            PageDialogs.Unsubscribe(this);
            Loop.Stop();
        }

        string Execute(string verb, string argument)
        {
            if (verb == "screen")
                return null;
            if (verb == "back")
                return Dialogs.Top != null ? Dialogs.Answer("back", null) : Back();
            if (answers.Contains(verb))
                return Dialogs.Answer(verb, argument);
            if (!touches.Contains(verb))
                return $"unknown command \"{verb}\" (commands: tap, type, toggle, pick, back, ok, cancel, answer, file, photo, wait, screen, quit)";
            if (Dialogs.Top != null)
                return "a dialog is open: answer it first";
            var (target, rest, problem) = Find(verb, argument);
            if (problem != null)
                return problem;
            switch (verb)
            {
                case "tap": return Touch.Tap(target);
                case "type": return Touch.Type(target, rest);
                case "toggle": return Touch.Toggle(target);
                default: return Touch.Pick(target, rest);
            }
        }

        // "N rest" takes element N of the screen shown last; "TEXT rest" takes the first element now on screen whose text
        // (for tap) or caption (for type, toggle and pick: the longest that starts the argument) fits.
        (Target, string, string) Find(string verb, string argument)
        {
            var words = argument.Split(new[] { ' ' }, 2);
            if (int.TryParse(words[0], out var number))
            {
                if (shown.Page != CurrentPage())
                    return (null, null, "the screen has changed: look at it again (screen)");
                var numbered = shown.Targets.FirstOrDefault(t => t.Number == number);
                return numbered == null ? (null, null, $"there is no [{number}] on the screen") : (numbered, words.Length > 1 ? words[1] : "", null);
            }
            var screen = ScreenReader.Read(CurrentPage());
            if (verb == "tap")
            {
                var tappable = screen.Targets.Where(t => Touch.IsTappable(t.Kind)).ToList();
                var found = tappable.FirstOrDefault(t => string.Equals(t.Text, argument, StringComparison.OrdinalIgnoreCase))
                    ?? tappable.FirstOrDefault(t => t.Text.IndexOf(argument, StringComparison.OrdinalIgnoreCase) >= 0);
                return found == null ? (null, null, $"nothing to tap shows \"{argument}\"") : (found, "", null);
            }
            var best = screen.Targets
                .Where(t => Touch.Takes(verb, t.Kind) && !string.IsNullOrEmpty(t.Caption)
                    && argument.StartsWith(t.Caption, StringComparison.OrdinalIgnoreCase)
                    && (argument.Length == t.Caption.Length || argument[t.Caption.Length] == ' '))
                .OrderByDescending(t => t.Caption.Length)
                .FirstOrDefault();
            return best == null
                ? (null, null, $"nothing to {verb} is named at the start of \"{argument}\"")
                : (best, argument.Substring(best.Caption.Length).Trim(), null);
        }

        // The hardware back button: the shown page may handle it (OnBackButtonPressed), else its page is popped.
        string Back()
        {
            var main = App?.MainPage;
            if (main == null)
                return "no page is shown";
            var modal = main.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed())
                    Observe(main.Navigation.PopModalAsync());
                return null;
            }
            if (!main.SendBackButtonPressed())
                Print("-- back on the first page: a phone would leave the app");
            return null;
        }

        string Wait(string text)
        {
            var end = DateTime.UtcNow + WaitLimit;
            while (DateTime.UtcNow < end)
            {
                Loop.Settle(TimeSpan.FromMilliseconds(50), TimeSpan.FromSeconds(1));
                try
                {
                    if (Loop.Invoke(() => Compose(false), CommandLimit).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                        return Settled();
                }
                catch (TimeoutException e)
                {
                    Print("! " + e.Message);
                    break;
                }
                System.Threading.Thread.Sleep(50);
            }
            Print($"! waited {WaitLimit.TotalSeconds:0} s: \"{text}\" is not on the screen");
            return Settled();
        }

        string Settled()
        {
            Loop.Settle(TimeSpan.FromMilliseconds(200), TimeSpan.FromSeconds(5));
            try
            {
                return Loop.Invoke(() => Compose(true), CommandLimit);
            }
            catch (TimeoutException e)
            {
                return "! " + e.Message;
            }
        }

        // The notices, dialogs and page, as the user sees them now; "shown" keeps the numbers the user was given.
        string Compose(bool shownToUser)
        {
            Refresh();
            var text = new StringBuilder();
            lock (notices)
            {
                foreach (var notice in notices)
                    text.AppendLine(notice);
                if (shownToUser)
                    notices.Clear();
            }
            Dialogs.Print(text, shownToUser);
            var screen = ScreenReader.Read(CurrentPage());
            if (shownToUser)
                shown = screen;
            return text.Append(screen).ToString();
        }

        // What a phone's platform does as pages come and go: the page shown gets OnAppearing, the pages no longer shown
        // get OnDisappearing, the page is laid out on the screen and its web views load.
        void Refresh()
        {
            var chain = PageChain();
            foreach (var page in appeared.Where(p => !chain.Contains(p)).Reverse())
                page.SendDisappearing();
            foreach (var page in chain)
            {
                ((IVisualElementController)page).IsPlatformEnabled = true;
                page.SendAppearing();
            }
            appeared = chain;
            foreach (var page in chain)
            {
                var bounds = page.Parent is Page container ? container.Bounds : new Rectangle(0, 0, ScreenWidth, ScreenHeight);
                if (page.Bounds.Width <= 0 || page.Bounds.Height <= 0)
                    page.Layout(bounds);
            }
            if (chain.Count > 0)
                WebRenderer.Load(chain[chain.Count - 1]);
        }

        // The shown page and the pages that hold it: the top modal page, else the main page, down through navigation.
        List<Page> PageChain()
        {
            var chain = new List<Page>();
            var main = App?.MainPage;
            var page = main == null ? null : main.Navigation.ModalStack.LastOrDefault() ?? main;
            while (page != null)
            {
                chain.Add(page);
                page = page is NavigationPage navigation ? navigation.CurrentPage
                    : page is FlyoutPage flyout ? (flyout.IsPresented ? flyout.Flyout : flyout.Detail)
                    : page is TabbedPage tabs ? tabs.CurrentPage
                    : null;
            }
            return chain;
        }

        Page CurrentPage() => PageChain().LastOrDefault();

        void Observe(Task task) =>
            task.ContinueWith(t => Print($"! crash: {Describe(t.Exception.GetBaseException())}"), TaskContinuationOptions.OnlyOnFaulted);

        static string Describe(Exception e)
        {
            var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            return $"{e.GetType().Name}: {e.Message}{(at == null ? "" : " " + at)}";
        }
    }
}
