/*
 * Slides an alert panel into and out of view, driven by the view model. Bindings fill the title
 * and icon and show the icon only when there is one. The view model's IsVisible is pushed into the
 * IsVisible property here, which starts a short translate animation. Tapping the container runs
 * HideAlertCommand.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Extensions;

namespace Mobile.Droid.miriNex.Views.Controls.Alerts;

[Register("ctrader.AlertsPanelView")]
public sealed class AlertsPanelView(Context context, IAttributeSet? attributeSet = null)
	: BindableConstraintView<AlertsPanelView, IAlertsPanelViewModel>(context, attributeSet)
{
	private const long AnimationDurationInMs = 100;
	private const int AlertVerticalOffsetInDp = 16;
	
	private View AlertContainer => FindViewById<View>(Resource.Id.AlertContainer);
	private TextView TitleTextView => FindViewById<TextView>(Resource.Id.TitleTextView);
	private ImageView IconImageView => FindViewById<ImageView>(Resource.Id.IconImageView);

	private bool _isVisible;

	public bool IsVisible
	{
		get => _isVisible;
		set
		{
			// Setting the same value again returns early, so repeated view model updates do not
			// restart an animation that is already running.
			if (_isVisible == value)
				return;

			_isVisible = value;

			if (value)
			{
				// When shown, the whole panel becomes Visible as the animation starts. The
				// container then slides to 16 dp below its resting position, converted to pixels.
				AlertContainer
					.Animate()
					.SetDuration(AnimationDurationInMs)
					.TranslationY(AlertVerticalOffsetInDp.ToPixelsFloat())
					.WithStartAction(() => Visibility = ViewStates.Visible);
			}
			else
			{
				// When hidden, the container slides up by its own height. The panel is set to Gone
				// only in the end action, so the slide can be seen before the panel disappears.
				AlertContainer
					.Animate()
					.SetDuration(AnimationDurationInMs)
					.TranslationY(0 - AlertContainer.Height)
					.WithEndAction(() => Visibility = ViewStates.Gone);
			}
		}
	}

	protected override int LayoutId => Resource.Layout.AlertsPanelView;

	protected override void CreateBindings(BindingDescriptionSet<AlertsPanelView, IAlertsPanelViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);
		
		bindingSet.BindText(TitleTextView, vm => vm.Title)
			.BindImageResourceFromId(IconImageView, vm => vm.Icon, AlertMessageIconToImageIdConverter.Instance)
			.BindVisibility(IconImageView, vm => vm.HasIcon)
			.BindOneWay(this, (v, value) => v.IsVisible = value, vm => vm.IsVisible)
			.BindClick(AlertContainer, vm => vm.HideAlertCommand);
	}
}
