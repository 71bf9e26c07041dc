/*
 * A list cell with one extra bindable object, ExtraContext, held apart from its BindingContext;
 * its change handler writes each new non-null value back into that property.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace lormevex.TalnoRen.Mobile.CustomControls.SubmitClaim
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewCellExtraContext : ViewCell
	{
		public ViewCellExtraContext()
		{
			InitializeComponent();
		}

		public static readonly BindableProperty ExtraContextProperty = BindableProperty.Create(nameof(ExtraContext), typeof(object), typeof(ViewCellExtraContext), null, BindingMode.OneWay, null, OnExtraContextPropertyChanged);
		public object ExtraContext
		{
			get { return GetValue(ExtraContextProperty); }
			set { SetValue(ExtraContextProperty, value); }
		}

		private static void OnExtraContextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			// A null value or an unchanged reference is ignored, so setting ExtraContext to null
			// skips the write-back.
			if (newValue != oldValue && newValue != null)
			{
				(bindable as ViewCellExtraContext).ExtraContext = newValue;
			}
		}
	}
}
