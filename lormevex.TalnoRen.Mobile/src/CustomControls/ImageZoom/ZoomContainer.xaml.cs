using lormevex.TalnoRen.Mobile.CustomRenderers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.ImageZoom
{
    public partial class ZoomContainer : ZoomableImageContentView
    {
        const double MAX_SCALE = 4;

        double _startingScale = 1;
        double _currentScale = 1;
        double xOffset;
        double yOffset;

        /// <summary>
        /// The wrapped element that is scaled and moved: the container's content, an image.
        /// </summary>
        View _viewerImage => Content;

        static double Clamp(double value, double minimum, double maximum) => Math.Max(minimum, Math.Min(value, maximum));

        public ZoomContainer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Panning works only while the container is zoomed in, since at scale 1 there is nothing
        /// off screen to pan to.
        /// </summary>
        public void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            if (_viewerImage.Scale > 1)
            {
                switch (e.StatusType)
                {
                    case GestureStatus.Started:
                        // Store the current position
                        xOffset = _viewerImage.TranslationX;
                        yOffset = _viewerImage.TranslationY;
                        break;
                    case GestureStatus.Running:
                        //set the render attachment points
                        _viewerImage.AnchorX = 0;
                        _viewerImage.AnchorY = 0;

                        //Determine the new transformation points, based on the pan gesture
                        double targetX = xOffset + ((e.TotalX * _viewerImage.Scale));
                        // The finger movement is multiplied by Scale, so at 2x a 10-point drag
                        // moves the image 20 points.
                        double targetY = yOffset + ((e.TotalY * _viewerImage.Scale));

                        // Apply translation based on the change in origin.
                        _viewerImage.TranslationX = Clamp(targetX, -_viewerImage.Width * (_viewerImage.Scale - 1), 0);
                        _viewerImage.TranslationY = Clamp(targetY, -_viewerImage.Height * (_viewerImage.Scale - 1), 0);
                        break;
                    case GestureStatus.Completed:
                        // Store the translation applied during the pan
                        xOffset = _viewerImage.TranslationX;
                        yOffset = _viewerImage.TranslationY;

                        break;
                }
            }
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (e.Status == GestureStatus.Started)
            {
                _startingScale = _viewerImage.Scale;
                _currentScale = _startingScale;
                _viewerImage.AnchorX = _viewerImage.AnchorY = 0;
            }

            if (e.Status == GestureStatus.Running)
            {
                // The gesture scale is relative to the previous update, so each change is added
                // to the running scale.
                _currentScale += (e.Scale - 1) * _startingScale;
                // Clamped between 1 and MAX_SCALE, so the image is never shrunk below its normal
                // size.
                _currentScale = Math.Max(1, Math.Min(_currentScale, MAX_SCALE));

                var deltaWidth = Width / (_viewerImage.Width * _startingScale);
                var originX = (e.ScaleOrigin.X - (_viewerImage.X / Width)) * deltaWidth;
                var deltaHeight = Height / (_viewerImage.Height * _startingScale);
                var originY = (e.ScaleOrigin.Y - (_viewerImage.Y / Height)) * deltaHeight;

                // Shifts the image so the point under the pinch stays in place as the scale
                // changes from _startingScale to _currentScale.
                double targetX = xOffset - ((originX * _viewerImage.Width) * (_currentScale - _startingScale));
                double targetY = yOffset - ((originY * _viewerImage.Height) * (_currentScale - _startingScale));

                // Apply translation based on the change in origin.
                _viewerImage.TranslationX = Clamp(targetX, -_viewerImage.Width * (_currentScale - 1), 0);
                _viewerImage.TranslationY = Clamp(targetY, -_viewerImage.Height * (_currentScale - 1), 0);

                _viewerImage.Scale = Math.Max(1, _currentScale);
            }

            if (e.Status == GestureStatus.Completed)
            {
                // Store the translation delta's of the wrapped user interface element.
                xOffset = _viewerImage.TranslationX;
                yOffset = _viewerImage.TranslationY;
            }
        }

        public void StartTalkingScreenshot()
        {
            // Sets a fixed 2x zoom and slides the whole container 50,50 over 750 ms.
            _viewerImage.Scale = 2;
            this.TranslateTo(50, 50, 750, Easing.CubicOut);
        }



    }
}
