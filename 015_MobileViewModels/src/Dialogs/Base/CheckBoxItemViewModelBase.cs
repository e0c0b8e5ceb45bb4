using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Dialogs.Base
{
    /// <summary>
    /// A check box list item: a title and a check state, both raising PropertyChanged.
    /// </summary>
    public abstract class CheckBoxItemViewModelBase : ViewModel, ICheckBoxItemViewModel
    {
        private string _title;
        private bool _isChecked;

        public string Title
        {
            get => _title;
            protected set => SetProperty(ref _title, value);
        }

        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }
    }
}
