/*
 * Binds a protection view model to two children created in AddSubviews, a price line and a details
 * label, and pushes the price, panel context, title and pips into them and the state into this
 * view's visibility. The colour depends on two inputs, the side and the colour configuration, and
 * each setter recomputes it from both stored values, so the result does not depend on which
 * binding delivers first.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Axes.Y;
using Mobile.Droid.miriNex.Views.Chart.Drawings;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.miriNex.Views.Extensions;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Trades;

namespace Mobile.Droid.miriNex.Views.Chart.Trades.Protection;

/// <summary>
/// A trade's stop loss or take profit on the chart, while it has a price or its trade is selected: a dashed line at its
/// price and its label, in the colour of its side (the invalid colour while it cannot be modified). The label's bounds
/// are the view model's, where a touch picks it up to drag it.
/// </summary>
public class ChartProtectionView : BindableFrameLayout<ChartProtectionView, IChartProtectionViewModel>
{
	private ProtectionColor _protectionColor;
	private IChartColorConfiguration? _configuration;

	public ChartProtectionView(Context context, IAttributeSet? attributeSet = null) : base(context, attributeSet!)
	{
	}

	private PriceLineView? LineView { get; set; }

	private ChartProtectionDetailsView? DetailsView { get; set; }

	public ProtectionColor ProtectionColor
	{
		set
		{
			_protectionColor = value;
			UpdateColor();
		}
	}

	public IChartColorConfiguration? Configuration
	{
		set
		{
			_configuration = value;
			UpdateColor();
		}
	}

	private void UpdateColor()
	{
		// Buy and sell get their configured line colours only once a configuration is set. Until
		// then, and for any other side, the invalid-state colour is used: SellDirection bound
		// before Configuration first shows the invalid colour, then the sell colour once
		// Configuration arrives.
		var color = _protectionColor switch
		{
			ProtectionColor.BuyDirection when _configuration != null => _configuration.BuyLines.ToAndroidColor(),
			ProtectionColor.SellDirection when _configuration != null => _configuration.SellLines.ToAndroidColor(),
			_ => this.GetMaterialColor(Resource.Attribute.invalidState)
		};
		// Both children are dereferenced without a check, so these setters rely on AddSubviews
		// having already created them.
		LineView!.Color = color;
		DetailsView!.Color = color;
	}

	protected override void CreateBindings(BindingDescriptionSet<ChartProtectionView, IChartProtectionViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		// Only NotExistedNotVisible collapses the view; every other state shows it. A null
		// ProtectionPrice reaches both children as price 0.
		bindingSet
			.BindOneWay(this, (v, value) => v.Visibility = value == ProtectionViewModelState.NotExistedNotVisible ? ViewStates.Gone : ViewStates.Visible, vm => vm.State)
			.BindOneWay(this, (v, value) => v.ProtectionColor = value, vm => vm.ProtectionColor)
			.BindOneWay(this, (v, value) => v.Configuration = value, vm => vm.ColorsViewModel.Configuration)
			.BindOneWay(LineView!, (v, value) => v.Price = value ?? 0, vm => vm.ProtectionPrice)
			.BindOneWayNullifyOnDispose(LineView!, (v, value) => v.PanelContext = value, vm => vm.PanelContext)
			.BindOneWay(DetailsView!, (v, value) => v.Price = value ?? 0, vm => vm.ProtectionPrice)
			.BindOneWay(DetailsView!, (v, value) => v.Title = value, vm => vm.ProtectionDetails.Title)
			.BindOneWay(DetailsView!, (v, value) => v.Pips = value, vm => vm.ProtectionDetails.PipsWithTitle)
			.BindOneWayNullifyOnDispose(DetailsView!, (v, value) => v.PanelContext = value, vm => vm.PanelContext)
			.BindBounds(DetailsView!, vm => vm);
	}

	protected override void AddSubviews()
	{
		// The line starts transparent and takes its real colour from UpdateColor once the side or
		// configuration is bound.
		LineView = new PriceLineView(Context!, null!)
		{
			LineParameters = LineParameters.CreateDotDash(Color.Transparent, DefaultLineWidthProvider.GetDefaultLineWidthInPixels())
		};
		DetailsView = new ChartProtectionDetailsView(Context!);
		// Order matters: a FrameLayout draws its children in the order they were added, so the
		// label is drawn over the line.
		AddView(LineView);
		AddView(DetailsView);
	}

	protected override void RemoveSubviews()
	{
		RemoveView(LineView);
		RemoveView(DetailsView);
	}
}
