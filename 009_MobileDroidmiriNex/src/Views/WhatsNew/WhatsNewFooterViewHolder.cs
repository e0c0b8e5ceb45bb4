/*
 * Footer row of the what's-new list. Its continue view is bound to the view model's
 * ContinueCommand, and its text is set to MobileStrings.GotIt during localization. DoNotMoveRegion
 * always returns null.
 */
using Android.Views;
using Android.Widget;
using Core.Binding.Core;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.WhatsNew;

namespace Mobile.Droid.miriNex.Views.WhatsNew;

public class WhatsNewFooterViewHolder : BaseRecyclerViewHolder<IWhatsNewViewModel>
{
	public WhatsNewFooterViewHolder(View view, IAndroidBindingContext context) : base(view, context)
	{
	}

	protected override void CreateBindings
		(View view, Core.Binding.BindingContext.BindingDescriptionSet<BaseRecyclerViewHolder<IWhatsNewViewModel>, IWhatsNewViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		bindingSet.BindClick(ContinueView, vm => vm.ContinueCommand);
	}

	protected override void Localize(View view)
	{
		base.Localize(view);

		ContinueView.Text = MobileStrings.GotIt;
	}

	private TextView ContinueView => FindViewById<TextView>(Resource.Id.ContinueView);

	public static int? DoNotMoveRegion => null;
}
