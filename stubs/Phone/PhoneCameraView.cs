// Part of the phone stand-in: plays the native renderer of the app's CameraView (CustomControls/Camera), which the
// app leaves to each platform. Its take-picture command opens the camera; the user answers with `photo PATH`, and the
// image read from PATH is handed to the view (ImageBytes, IsCaptured, or PhotoTakenCmd) as a renderer hands over the
// captured picture.
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using lormevex.TalnoRen.Mobile.CustomControls.Camera;
using lormevex.TalnoRen.Mobile.CustomControls.Camera.Events;
using Xamarin.Forms;

namespace PhoneStandIn
{
    static class PhoneCameraView
    {
        static readonly ConditionalWeakTable<CameraView, object> attached = new ConditionalWeakTable<CameraView, object>();

        // The phone has one camera: views that ask while it is open share the picture it takes.
        static bool open;

        public static Phone Phone { get; set; }

        /// <summary>Makes the renderer of a shown camera view, once.</summary>
        public static void Attach(CameraView view)
        {
            if (attached.TryGetValue(view, out _))
                return;
            attached.Add(view, null);
            view.CommandCamera += async (sender, command) =>
            {
                if (command.CamCommand != CameraCommandEventArgs.CameraCommand.TakePicture || open)
                    return;
                open = true;
                var path = await DeviceServices.Ask(Phone, DialogKind.Camera, "Take a photo");
                open = false;
                if (path == null)
                    return;
                // A view whose page watches IsCaptured offers its own "use image"; otherwise the picture goes
                // straight to PhotoTakenCmd, and the camera is ready for the next photo.
                var watched = IsBound(view, CameraView.IsCapturedProperty);
                var bytes = File.ReadAllBytes(path);
                view.ImageBytes = bytes;
                view.IsCaptured = true;
                if (watched)
                    return;
                view.PhotoTakenCmd?.Execute(bytes);
                view.ShouldTakePhoto = false;
            };
        }

        /// <summary>Whether the page bound <paramref name="property"/> of the view (Forms keeps its bindings internal).</summary>
        static bool IsBound(BindableObject view, BindableProperty property)
        {
            var context = typeof(BindableObject).GetMethod("GetContext", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view, new object[] { property });
            return context?.GetType().GetField("Binding")?.GetValue(context) != null;
        }
    }
}
