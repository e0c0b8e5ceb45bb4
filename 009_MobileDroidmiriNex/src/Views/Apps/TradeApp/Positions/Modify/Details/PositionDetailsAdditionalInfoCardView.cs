/*
 * Binds the additional-info card on the position details tab to an
 * IPositionDetailsAdditionalInfoCardViewModel. The label, channel and comment values come from the
 * view model as text. The channel is hidden whenever the view model says so. Only the comment's
 * caption is fixed and set in Localize.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs.Details;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions.Modify.Details;

/// <summary>
/// Card of the position details tab. Label, channel and comment of the position; the channel shows only when the card asks for it.
/// </summary>
public class PositionDetailsAdditionalInfoCardView : BindableView<PositionDetailsAdditionalInfoCardView, IPositionDetailsAdditionalInfoCardViewModel>
{
	public PositionDetailsAdditionalInfoCardView(Context context, IAttributeSet attrs = null) : base(context, attrs)
	{
	}

	protected override int LayoutId => Resource.Layout.position_details_additional_info_card_view;

	/// <summary>
	/// Every property repeats its FindViewById on each read, so it needs the card's layout to be
	/// inflated first.
	/// </summary>
	private TextView LabelTextView => FindViewById<TextView>(Resource.Id.position_details_additional_info_card_view_label_value);
	private TextView ChannelTextView => FindViewById<TextView>(Resource.Id.position_details_additional_info_card_view_channel_value);
	private TextView CommentTextView => FindViewById<TextView>(Resource.Id.position_details_additional_info_card_view_comment_value);
	private TextView CommentLabelTextView => FindViewById<TextView>(Resource.Id.position_details_additional_info_card_view_comment_label);

	protected override void CreateBindings(BindingDescriptionSet<PositionDetailsAdditionalInfoCardView, IPositionDetailsAdditionalInfoCardViewModel> bindingSet)
	{
		base.CreateBindings(bindingSet);

		// Only the channel has a visibility binding; the label and comment are always shown, even
		// when their text is empty.
		bindingSet
			.BindText(LabelTextView, vm => vm.Label)
			.BindText(ChannelTextView, vm => vm.Channel)
			.BindVisibility(ChannelTextView, vm => vm.IsChannelVisible)
			.BindText(CommentTextView, vm => vm.Comment);
	}

	protected override void Localize()
	{
		base.Localize();

		// The comment caption is the only fixed text here; the label and channel values have no
		// caption set by this class.
		CommentLabelTextView.Text = MobileStrings.Comment;
	}
}
