/*
 * Extends ContentView with a write-only screenshot flag, stored in a private field, and a
 * write-only image property that forwards bytes to an event.
 */
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomRenderers
{
    public partial class ZoomableImageContentView : ContentView
    {
        private bool _startTakingScreenShot;

        public bool StartTakingScreenShot { set => this._startTakingScreenShot = value; }
        /// <summary>
        /// Setting this raises CroppedImageByteArrayEvent with this view as sender and the assigned
        /// array as argument; the array itself is not stored on the view.
        /// </summary>
        public byte[] CroppedImageByteArray { set => this.CroppedImageByteArrayEvent(this, value); }

        #region Constructor
        public ZoomableImageContentView()
        {
        }
        #endregion
    }
}
