using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.ViewModels.Settings.Alerts;

namespace Mobile.Droid.miriNex.Views.Settings.Alerts
{
    /// <summary>
    /// The row of one margin-call level: its title names the level, with both switches.
    /// </summary>
    public class MarginCallAlertItemViewHolder<TViewModel> : PushAndEmailAlertItemViewHolder<TViewModel>
        where TViewModel : class, IMarginCallEmailAlertViewModel
    {
        public MarginCallAlertItemViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
        {
        }
    }
}
