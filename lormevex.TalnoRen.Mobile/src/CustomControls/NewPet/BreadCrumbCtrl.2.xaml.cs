/*
 * Draws a six-step progress trail in which each step pairs an IconLabel with a CircleDigitsLabel,
 * with four arrow labels between steps. Assigning CurrentNumber gathers the child views into two
 * arrays and restyles every step. The first step always shows a check mark with its digit hidden.
 * The step whose number equals the value gets the active circle style, and every other step gets
 * the inactive minus style. The constructor fills in the arrows and digits, then sets
 * CurrentNumber to 1, which leaves none of steps 2 to 6 active.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using lormevex.TalnoRen.Mobile.CustomControls.Misc;
using lormevex.TalnoRen.Domain.Constant;
using lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim;

namespace lormevex.TalnoRen.Mobile.CustomControls.NewPet
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BreadCrumbCtrl : ContentView
    {
        public BreadCrumbCtrl()
        {
            #region This StackLayout

            InitializeComponent();

            #endregion

            // All four arrows get the same right-arrow glyph from IconFont.
            this.Arrow01.Text = IconFont.ArrowRight;
            this.Arrow02.Text = IconFont.ArrowRight;
            this.Arrow03.Text = IconFont.ArrowRight;
            this.Arrow04.Text = IconFont.ArrowRight;

            // These are starting digits; the CurrentNumber assignment below clears step 1 and
            // rewrites steps 2 to 6.
            this.CirsleDigit01.Text = "1";
            this.CirsleDigit02.Text = "2";
            this.CirsleDigit03.Text = "3";
            this.CirsleDigit04.Text = "4";
            this.CirsleDigit05.Text = "5";

            this.CirsleDigit06.Text = "6";

            this.CurrentNumber = 1;
        }

        #region Dependency Property Changed Handlers

        public int CurrentNumber
        {
            set
            {
                // Index i in both arrays is the same step, so the two arrays must list their
                // labels in matching order.
                var CirsleAry = new CircleDigitsLabel[]
                {
                    CirsleDigit01,
                    CirsleDigit02,
                    CirsleDigit03,
                    CirsleDigit04,
                    CirsleDigit05,
                    CirsleDigit06
                };

                var IconAry = new IconLabel[]
                {
                    Icon00,
                    Icon01,
                    Icon02,
                    Icon03,
                    Icon04,
                    Icon05
                };

                // Step 1 is never compared with value, so it is styled as done for any input. For
                // value 3, step 3 gets the circle style with digit "3", and steps 2, 4, 5 and 6
                // get the minus style. A value outside 2 to 6 leaves all five inactive.
                TypesetCheckMark(ref IconAry[0], ref CirsleAry[0]);
                TypesetCircleDigit(ref IconAry[1], ref CirsleAry[1], "2", value == 2);
                TypesetCircleDigit(ref IconAry[2], ref CirsleAry[2], "3", value == 3);
                TypesetCircleDigit(ref IconAry[3], ref CirsleAry[3], "4", value == 4);
                TypesetCircleDigit(ref IconAry[4], ref CirsleAry[4], "5", value == 5);
                TypesetCircleDigit(ref IconAry[5], ref CirsleAry[5], "6", value == 6);
            }
        }

        #endregion

        #region Utilities

        /// <summary>
        /// The digit text is emptied so that only the check glyph shows. Its circle percentage of
        /// 0.45 matches the inactive steps rather than the 0.35 of the active one.
        /// </summary>
        private void TypesetCheckMark(ref IconLabel lbl, ref CircleDigitsLabel cdlbl)
        {
            lbl.IconSource = IconFont.Check;
            lbl.TextColor = Color.FromHex("39B54A");
            lbl.FontSize = 20.0;
            lbl.BackgroundColor = Color.Transparent;
            lbl.CircleWidth = 95;

            cdlbl.Text = "";
            cdlbl.TextColor = Color.FromHex("FFCE1A");
            cdlbl.FontSize = 10.0f;
            cdlbl.BackgroundColor = Color.Transparent;
            cdlbl.CirclePercentage = 0.45f;
        }

        /// <summary>
        /// Both branches set the same icon font size, background and circle width, and both keep
        /// the digit text. They differ in glyph, colors and circle percentage: 0.35 when active,
        /// 0.45 when inactive.
        /// </summary>
        private void TypesetCircleDigit(ref IconLabel lbl, ref CircleDigitsLabel cdlbl, string dig, bool isActive)
        {
            if (isActive == true)
            {
                lbl.IconSource = IconFont.Circle;
                lbl.TextColor = Color.FromHex("39B54A");
                lbl.FontSize = 20.0;
                lbl.BackgroundColor = Color.Transparent;
                lbl.CircleWidth = 95;

                cdlbl.Text = dig;
                cdlbl.TextColor = Color.FromHex("FFCE1A");
                cdlbl.FontSize = 20.0f;
                cdlbl.BackgroundColor = Color.Transparent;
                cdlbl.CirclePercentage = 0.35f;
            }
            else if (isActive == false)
            {
                lbl.IconSource = IconFont.Minus;
                lbl.TextColor = Color.FromHex("E2E2E2");
                lbl.FontSize = 20.0;
                lbl.BackgroundColor = Color.Transparent;
                lbl.CircleWidth = 95;

                cdlbl.Text = dig;
                cdlbl.TextColor = Color.FromHex("9E9E9E");
                cdlbl.FontSize = 20.0f;
                cdlbl.BackgroundColor = Color.Transparent;
                cdlbl.CirclePercentage = 0.45f;
            }
        }

        #endregion

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }
    }
}
