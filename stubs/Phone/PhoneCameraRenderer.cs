// Part of the phone stand-in: the platform renderer of the app's CameraView (003, CustomControls/Camera), which a phone's
// app project holds; a photo asked for by the view is taken with "photo PATH" and handed to its PhotoTakenCmd.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using lormevex.TalnoRen.Mobile.CustomControls.Camera;
using lormevex.TalnoRen.Mobile.CustomControls.Camera.Events;
using Xamarin.Forms;

namespace PhoneStandIn
{
    static class PhoneCameraRenderer
    {
        static readonly HashSet<CameraView> rendered = new HashSet<CameraView>();

        /// <summary>Renders each CameraView on the page that has no renderer yet.</summary>
        public static void Render(Phone phone, Element element)
        {
            if (element is CameraView view && rendered.Add(view))
                view.CommandCamera += async (sender, e) =>
                {
                    if (e.CamCommand != CameraCommandEventArgs.CameraCommand.TakePicture)
                        return;
                    var path = await DeviceServices.Ask(phone, DialogKind.Camera, "Take a photo");
                    if (path != null)
                        view.PhotoTakenCmd?.Execute(File.ReadAllBytes(path));
                    view.ShouldTakePhoto = false;
                };
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Render(phone, child);
        }
    }
}
