/*
 * Draws a filled label for a protection line and keeps its vertical position at the pixel that
 * matches its Price in the current panel. Price changes and y transformation changes both reach
 * UpdatePositionY, which converts the price through the panel's YTransformation. Setting
 * PanelContext moves the listener from the old panel to the new one and repositions the label at
 * once. Each draw ends by telling BoundsChanged listeners, so anything laid out against this label
 * can follow it.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Services.Cache;
using Mobile.Droid.miriNex.Views.Chart.Trades.Drawing;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.Droid.miriNex.Views.Chart.Trades.Protection;

/// <summary>
/// Label of a stop loss or take profit line: its title and its distance in pips from the entry price, filled with the
/// line's colour, at the protection's price. It raises BoundsChanged on every draw.
/// </summary>
public class ChartProtectionDetailsView : TradeInformationViewBase, IViewWithBounds, IPriceTransformationChangedListener
{
	private readonly DrawableText _drawableTitle;
	private readonly DrawableText _drawablePips;
	private IPanelContext? _panelContext;
	private Color _color;

	public ChartProtectionDetailsView(Context context, IAttributeSet? attributeSet = null) : base(context, attributeSet!)
	{
		_drawableTitle = DrawableTextFactory.Create(Resource.Color.text_positionDetails, TextBoundsCache);
		_drawablePips = DrawableTextFactory.Create(Resource.Color.text_positionDetails, TextBoundsCache);
	}

	public string? Title
	{
		set
		{
			_drawableTitle.Text = value;
			Invalidate();
		}
	}

	public string? Pips
	{
		set
		{
			_drawablePips.Text = value;
			Invalidate();
		}
	}

	public Color Color
	{
		get => _color;
		set
		{
			_color = value;
			Invalidate();
		}
	}

	public IPanelContext? PanelContext
	{
		set
		{
			// Unsubscribe from the previous panel first, so its transformation changes no longer
			// move this label.
			_panelContext?.PriceTransformationChangedEvent.RemoveListener(this);
			_panelContext = value;
			_panelContext?.PriceTransformationChangedEvent.AddListener(this, true);
			UpdatePositionY();
		}
	}

	public Bounds Bounds => RectangleDrawResult.Bounds;

	public event Action? BoundsChanged;

	public void OnYTransformationChanged() => UpdatePositionY();

	protected override void OnPriceChanged()
	{
		base.OnPriceChanged();
		UpdatePositionY();
	}

	/// <summary>
	/// Without a panel or a y transformation the position falls back to -1. Otherwise the price is
	/// mapped to a pixel, for example a price that maps to 240.5 gives SetPositionY(240.5f).
	/// </summary>
	private void UpdatePositionY() =>
		SetPositionY(_panelContext?.YTransformation is { } yTransformation ? (float)yTransformation.GetPixelByPrice(Price) : -1);

	protected override IDrawableItem[] CreateDrawableItems(Android.Content.Res.Resources? resources)
	{
		// Without resources nothing is drawn; otherwise the items come in this order: big margin,
		// title, standard margin, pips, big margin.
		return resources is null
			? Array.Empty<IDrawableItem>()
			: new IDrawableItem[]
			{
				MarginFactory.CreateBig().ApplyResources(resources),
				_drawableTitle.ApplyResources(resources),
				MarginFactory.CreateStandard().ApplyResources(resources),
				_drawablePips.ApplyResources(resources),
				MarginFactory.CreateBig().ApplyResources(resources),
			};
	}

	/// <summary>
	/// The paint is looked up by the current colour on every draw, so the Invalidate in the Color
	/// setter is enough to repaint in the new colour.
	/// </summary>
	protected override Paint GetFillPaint() => PaintCache.Instance.GetImmutableFillPaint(_color);

	protected override void OnDraw(Canvas canvas)
	{
		base.OnDraw(canvas);
		// Raised after the base draw, so listeners read Bounds after this draw has run.
		BoundsChanged.Raise();
	}
}
