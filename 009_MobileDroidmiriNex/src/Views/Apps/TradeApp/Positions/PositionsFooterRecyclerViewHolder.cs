/*
 * Footer row of the positions list that shows a single close-positions button bound to the tab's
 * view model.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Apps.TradeApp.Positions;
using Core.Binding.BindingContext;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions
{
	public class PositionsFooterRecyclerViewHolder : BaseRecyclerViewHolder<IPositionsTabViewModel>
    {
        public PositionsFooterRecyclerViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
        {
        }

        /// <summary>
        /// The button is looked up again on every access instead of being cached.
        /// </summary>
        private Button ClosePositionsButton => FindViewById<Button>(Resource.Id.ClosePositionsButton);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IPositionsTabViewModel>, IPositionsTabViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The command decides both the click action and whether the button is enabled.
            // Visibility comes from a separate flag, so the button can be visible but disabled.
            bindingSet.BindClickAndEnability(ClosePositionsButton, model => model.ClosePositionsCommand)
                .BindVisibility(ClosePositionsButton, model => model.IsClosePositionsCommandVisible);
        }

        protected override void Localize(View view)
        {
            base.Localize(view);

            // The text is set in code, so any text set in the layout is replaced here.
            ClosePositionsButton.Text = Mobile.LocalizedStrings.MobileStrings.ClosePositions;
        }
    }
}
