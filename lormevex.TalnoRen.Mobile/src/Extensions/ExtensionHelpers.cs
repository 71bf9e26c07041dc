/*
 * Attaches a new tap recognizer to a view and wires its Tapped event to the handler. Each call
 * adds one more recognizer.
 */
using System;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Extensions
{
    public static class ExtensionHelpers
    {
        public static void AddGestureRecognizer(this View source, EventHandler target)
        {
            var tapRecognizer = new TapGestureRecognizer();
            tapRecognizer.Tapped += target;
            source.GestureRecognizers.Add(tapRecognizer);
        }
    }
}
