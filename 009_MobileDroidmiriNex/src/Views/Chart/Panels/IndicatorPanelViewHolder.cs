/*
 * Holds an IndicatorPanelView in a recycler list and sizes its item view as a fraction of the
 * enclosing ChartView's height. Two bound percentages set that height: the stored one, reapplied
 * on every attach, and a live one during resizing that skips zero and unchanged values. Both go
 * through ApplyHeight, which acts only when the item view's third ancestor is a ChartView.
 */
using System;
using System.Linq.Expressions;
using Android.Views;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Panels.Indicators;

namespace Mobile.Droid.miriNex.Views.Chart.Panels;

public class IndicatorPanelViewHolder : BaseRecyclerViewHolder<IIndicatorPanelViewModel>
{
	private decimal _heightPercentageDuringResizing;
	private decimal _heightPercentageFromStorage;

	public IndicatorPanelViewHolder(View itemView, IAndroidBindingContext context) : base(itemView, context)
	{
	}

	private IndicatorPanelView PanelView => FindViewById<IndicatorPanelView>(Resource.Id.panelView);

	public decimal HeightPercentageFromStorage
	{
		get => _heightPercentageFromStorage;
		set
		{
			_heightPercentageFromStorage = value;
			ApplyHeight(HeightPercentageFromStorage);
			ItemView.RequestLayout();
		}
	}

	public decimal HeightPercentageDuringResizing
	{
		get => _heightPercentageDuringResizing;
		set
		{
			// A zero or repeated value leaves the current height untouched, so no layout request
			// is made for it.
			if (value == decimal.Zero || value == HeightPercentageDuringResizing)
			{
				return;
			}

			_heightPercentageDuringResizing = value;
			ApplyHeight(HeightPercentageDuringResizing);
			ItemView.RequestLayout();
		}
	}

	public int? DoNotMoveRegion => null;

	private void ApplyHeight(decimal heightPercentage)
	{
		if (ItemView.Parent?.Parent?.Parent is ChartView chartView)
		{
			// The int height times the decimal fraction gives a decimal that Convert.ToInt32
			// rounds to the nearest integer; for example, a 1200 px chart at 0.25 gives 300, and
			// 1000 at 0.3333 gives 333.
			ItemView.LayoutParameters!.Height = Convert.ToInt32(chartView.Height * heightPercentage);
		}
	}

	public override void OnAttachedToWindow()
	{
		base.OnAttachedToWindow();
		// Before attachment the parent chain may not reach a ChartView, so an earlier ApplyHeight
		// could have done nothing; reapplying here sets the stored height once the holder is in
		// place.
		ApplyHeight(HeightPercentageFromStorage);
	}

	protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<IIndicatorPanelViewModel>, IIndicatorPanelViewModel> bindingSet)
	{
		base.CreateBindings(view, bindingSet);

		bindingSet
			.BindDataContext(PanelView, vm => vm)
			.BindProperty(this, v => v.HeightPercentageDuringResizing, vm => vm.HeightPercentageDuringResizing)
			.BindProperty(this, v => v.HeightPercentageFromStorage, vm => vm.HeightPercentageFromStorage);
	}
}
