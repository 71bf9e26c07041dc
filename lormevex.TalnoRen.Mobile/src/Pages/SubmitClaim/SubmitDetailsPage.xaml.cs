/*
 * Wires a page to its SubmitDetailsViewModel once that view model becomes the binding context. On
 * binding, it keeps a reference, subscribes to the view model's property changes and adds a cancel
 * toolbar item. Later property changes move focus between the inline and popup search entries.
 * They also swap the toolbar between a close item while the list is shown and a cancel item
 * otherwise. The back button hides the list before it allows normal navigation.
 */
using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.CustomControls.Misc;
using lormevex.TalnoRen.Mobile.CustomControls.Standard;
using lormevex.TalnoRen.Mobile.CustomRenderers;
using lormevex.TalnoRen.Mobile.ViewModels.SubmitClaim;
using GalaSoft.MvvmLight;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.Pages.SubmitClaim
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubmitDetailsPage : KeyboardResizingAwareContentPage
    {

		/// <summary>
		/// Set only from BindingContext in the handler below; it stays null until a
		/// SubmitDetailsViewModel is bound, which is why the focus handler checks it.
		/// </summary>
		SubmitDetailsViewModel ViewModel;

		public SubmitDetailsPage() 
		{
            InitializeComponent();
            // The template is assigned after InitializeComponent, which creates vetlist.
            vetlist.ItemTemplate = CreateVetItemTemplate();

			BindingContextChanged += SubmitDetailsPage_BindingContextChanged;
            

			// Focusing the inline search entry runs the view model's search command, and does
			// nothing before a view model is bound.
			searchEntry.Focused += (sender, e) =>
            {
				if(ViewModel != null)
					ViewModel.SearchCmd.Execute(null);
            };

		}

        private void SubmitDetailsPage_BindingContextChanged(object sender, EventArgs e)
        {
			ViewModel = BindingContext as SubmitDetailsViewModel;
			if (ViewModel != null)
			{
				try
				{
					// Removing before adding keeps a single subscription when the same view model
					// is bound again.
					ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
				}
				catch (Exception)
				{
				}
				ViewModel.PropertyChanged += ViewModel_PropertyChanged;

                ToolbarItem cancelbutton = new ToolbarItem();
                cancelbutton.Text = Strings.Cancel + "  ";
                cancelbutton.Clicked += (s, ev) =>
                {
                    ViewModel.CancelButtonCmd.Execute(null);
                };
                ToolbarItems.Add(cancelbutton);
			}
        }

		void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ViewModel.SearchTextFocused))
            {
                if (ViewModel.SearchTextFocused)
                    popupsearchEntry.Focus();
                else
                {
                    searchEntry.Unfocus();
                    popupsearchEntry.Unfocus();
                }
            }
			else if (e.PropertyName == nameof(ViewModel.ShowList))
            {
				if (ViewModel.ShowList)
				{
					// Clearing first leaves one toolbar item: a close button while the list shows,
					// or a cancel button otherwise.
					ToolbarItems.Clear();
					ToolbarItem searchclosebutton = new ToolbarItem();
					searchclosebutton.Text = Strings.CLOSE + "  ";
					searchclosebutton.Clicked += (s, ev) =>
					{
						ViewModel.CloseSearchPopupCmd.Execute(null);
					};
					ToolbarItems.Add(searchclosebutton);
				}
				else
				{
					ToolbarItems.Clear();
					ToolbarItem cancelbutton = new ToolbarItem();
					cancelbutton.Text = Strings.Cancel + "  ";
					cancelbutton.Clicked += (s, ev) =>
					{
						ViewModel.CancelButtonCmd.Execute(null);
					};
					ToolbarItems.Add(cancelbutton);
				}
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the press, so the first back press only hides the list and a
            // later one goes to the base handling.
            if (ViewModel.ShowList)
            {
                ViewModel.ShowList = false;
                return true;
            }
            return base.OnBackButtonPressed();
        }


    }
}
