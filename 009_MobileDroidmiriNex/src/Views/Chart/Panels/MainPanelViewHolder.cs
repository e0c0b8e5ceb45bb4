using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.Droid.miriNex.Views.Chart.Panels;

/// <summary>
/// The panel list's header row: hands the main panel view model to its MainPanelView.
/// </summary>
public class MainPanelViewHolder : BaseRecyclerViewHolder<IMainPanelViewModel>
{
	public MainPanelViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
	{
	}

	private MainPanelView PanelView => FindViewById<MainPanelView>(Resource.Id.mainPanelView);

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IMainPanelViewModel>, IMainPanelViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		bindingSet.BindDataContext(PanelView, vm => vm);
	}
}
