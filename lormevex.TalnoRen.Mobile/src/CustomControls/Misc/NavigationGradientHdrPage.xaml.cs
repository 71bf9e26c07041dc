using System.Collections.Generic;
using Xamarin.Forms;

namespace lormevex.TalnoRen.Mobile.CustomControls.Misc
{
    public class NavigationGradientHdrPage : NavigationPage
    {
        private Color _rightColor;
        private Color _leftColor;

        /// <summary>
        /// The right portion Color of the Gradient applied to the header.  This should be 
        /// set all PRIOR to pushing the page onto the Stack.
        /// </summary>
        public Color RightColor
        {
            set { _rightColor = value; }
        }


        /// <summary>
        /// The left portion Color of the Gradient applied to the header.  This should be 
        /// set all PRIOR to pushing the page onto the Stack.
        /// </summary>
        public Color LeftColor
        {
            set { _leftColor = value; }
        }
    }
}
