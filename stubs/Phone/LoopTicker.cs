// Part of the phone stand-in: the animation clock of Xamarin.Forms, ticking on the phone's main loop about 60 times a
// second while an animation runs.
using System;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
    sealed class LoopTicker : Ticker
    {
        readonly MainLoop loop;
        bool enabled;

        public LoopTicker(MainLoop loop) => this.loop = loop;

        protected override void EnableTimer()
        {
            if (enabled)
                return;
            enabled = true;
            loop.StartTimer(TimeSpan.FromMilliseconds(16), () =>
            {
                if (enabled)
                    SendSignals();
                return enabled;
            }, busy: true);
        }

        protected override void DisableTimer() => enabled = false;
    }
}
