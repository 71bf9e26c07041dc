/*
 * Bindable title, description and numeric progress for a coverage progress display. Unlike the
 * Set-based view models, each setter raises PropertyChanged even when the value is unchanged.
 */
using System;

namespace lormevex.TalnoRen.Mobile.ViewModels.Standard
{
    public class CoverageProgressViewModel:BaseViewModel
    {
        private string _title;
        private string _description;
        private double _progress;

        public string Title
        {
            get => _title;
            set { _title = value; RaisePropertyChanged(nameof(Title)); }
        }

        public string Description
        {
            get => _description;
            set { _description = value; RaisePropertyChanged(nameof(Description)); }
        }

        public double Progress
        {
            get => _progress;
            set { _progress = value; RaisePropertyChanged(nameof(Progress)); }
        }
    }
}
