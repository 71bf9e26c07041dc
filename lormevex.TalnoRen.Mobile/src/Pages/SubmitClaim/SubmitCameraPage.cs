/*
 * Hosts a live camera view with an outline frame drawn over it, resized to fit the page. Each time
 * the page gets a size, the camera view is rebuilt: the frame size is worked out from the layout's
 * measured size, and a new CameraView is bound to the page's view model. That view replaces the
 * container's children, and the outline is resized. Leaving the page empties the container again.
 */
using System.Linq;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    public partial class SubmitCameraPage : ContentPage
    {
        //Constants that ensure proper display of the Claim Form relative to the screen size
        const int MINIMUM_FRAME_MARGIN = 20;
        /// <summary>
        /// Height-to-width ratio of the outline frame; OnSizeAllocated divides a height by it to
        /// get a width.
        /// </summary>
        const double A4_PAGE_RATIO = 1.2941176;

        /// <summary>
        /// With this constructor the BindingContext stays unset, so OnSizeAllocated passes a null
        /// view model to the camera view.
        /// </summary>
        public SubmitCameraPage()
        {
            InitializeComponent();
        }

        public SubmitCameraPage(SubmitCameraViewModel vm)
        {
            try
            {
                InitializeComponent();
                // OnSizeAllocated reads this BindingContext as the view model for each new camera
                // view.
                BindingContext = vm;
            }
            catch (System.Exception ex)
            {
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            try
            {
                if (cameraContainer != null && cameraContainer.Children != null && cameraContainer.Children.Count > 0)
                {
                    // ToList takes a snapshot first, because removing items while enumerating the
                    // live Children collection would throw.
                    foreach (var x in cameraContainer.Children.ToList())
                    {
                        cameraContainer.Children.Remove(x);
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // You Have Got a New Width and Height
            double layoutWidth = cameraLayout.Width;
            double layoutHeight = cameraLayout.Height;
            
            double _bodyContainerWidth = layoutWidth;
            double _bodyWidth = _bodyContainerWidth - (MINIMUM_FRAME_MARGIN*2);
            double _bodyHeight = layoutHeight - (MINIMUM_FRAME_MARGIN*2);
            // Example: a 400 by 800 layout gives a body of 360 by 760, so the width is 760 /
            // 1.2941176 ≈ 587.3. That is over 360, so the frame becomes 360 wide and about 465.9
            // high.
            double _frameWidth = _bodyHeight / A4_PAGE_RATIO;
            
            if (_frameWidth > _bodyWidth)
            {
                _frameWidth = _bodyWidth;
                _bodyHeight = _frameWidth * A4_PAGE_RATIO;
            }
            var viewmodel = BindingContext as SubmitCameraViewModel;
            
            var cameraView = new CustomControls.Camera.CameraView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0),
                HeightRequest = layoutHeight,
                WidthRequest = _bodyContainerWidth,
                BindingContext = viewmodel
            };
            // Binding to this page's BindingContext path keeps each binding in step if the page's
            // BindingContext is later replaced. The TwoWay bindings below let the control write
            // captured data and flags back to the view model.
            cameraView.SetBinding(CustomControls.Camera.CameraView.PhotoTakenCmdProperty, new Binding { Path = "BindingContext.PhotoTakenCmd", Source = this });
            cameraView.SetBinding(CustomControls.Camera.CameraView.ShouldTakePhotoProperty, new Binding { Path = "BindingContext.ShouldTakePhoto", Source = this });
            cameraView.SetBinding(CustomControls.Camera.CameraView.ImageBytesProperty, new Binding { Path = "BindingContext.ImageData", Source = this, Mode = BindingMode.TwoWay });
            cameraView.SetBinding(CustomControls.Camera.CameraView.IsCapturedProperty, new Binding { Path = "BindingContext.IsCaptured", Source = this, Mode = BindingMode.TwoWay });
            cameraView.SetBinding(CustomControls.Camera.CameraView.InitializeCameraAgainProperty, new Binding { Path = "BindingContext.InitializeCameraAgain", Source = this, Mode = BindingMode.TwoWay });
            // Each size allocation replaces the camera view here; OnDisappearing removes it.
            cameraContainer.Children.Clear();
            cameraContainer.Children.Add(cameraView);
            cameraOutline.WidthRequest = _frameWidth;
            cameraOutline.HeightRequest = _bodyHeight;
        }
    }
}
