using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomControls.Misc
{
    /// <summary>
    /// Holds one view and fades it in when it is placed on the page.
    /// </summary>
    public class FadeView : ContentView
    {
        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent != null)
            {
                Opacity = 0;
                this.FadeTo(1, 250);
            }
        }
    }
}
