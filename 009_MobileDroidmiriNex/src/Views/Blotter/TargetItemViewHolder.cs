using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Targets.ActionSheet;
using Mobile.ViewModels.Apps.Blotter.Items.Target;
using static Core.Tools.InfrastructureServices;

namespace Mobile.Droid.miriNex.Views.Blotter
{
    /// <summary>
    /// Feed row of a trading signal: its symbol, term, story title and summary, time and the trade controls of its
    /// symbol (none when the symbol is not known); a tap opens the signal's details, its settings button the page of the
    /// symbols whose signals the feed shows. The card follows quotes while the row is attached (told on the main thread,
    /// where the card subscribes).
    /// </summary>
    public class TargetItemViewHolder : BaseRecyclerViewHolder<ITargetBlotterItemViewModel>
    {
        private TextView TitleTextView => FindViewById<TextView>(Resource.Id.title_text_view);
        private ImageButton SettingsImageButton => FindViewById<ImageButton>(Resource.Id.settings_image_button);
        private TextView TermTextView => FindViewById<TextView>(Resource.Id.term_text_view);
        private TextView StoryTitleTextView => FindViewById<TextView>(Resource.Id.story_title_text_view);
        private TextView SummaryTextView => FindViewById<TextView>(Resource.Id.summary_text_view);
        private TextView TimeTextView => FindViewById<TextView>(Resource.Id.time_text_view);
        private TargetTradeView TargetTradeView => FindViewById<TargetTradeView>(Resource.Id.target_trade_view);

        public TargetItemViewHolder(View view, IAndroidBindingContext context)
            : base(view, context)
        {
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<ITargetBlotterItemViewModel>, ITargetBlotterItemViewModel> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            bindingSet.BindText(TitleTextView, vm => vm.Title)
                .BindText(TermTextView, vm => vm.ContentViewModel.Term)
                .BindText(StoryTitleTextView, vm => vm.ContentViewModel.StoryTitle)
                .BindText(SummaryTextView, vm => vm.ContentViewModel.StorySummary)
                .BindText(TimeTextView, vm => vm.TimeViewModel.Value)
                .BindDataContext(TargetTradeView, vm => vm.ContentViewModel.TradeViewModel)
                .BindVisibility(TargetTradeView, vm => vm.ContentViewModel.TradeViewModel, NullToGoneNotNullToVisibleConverter.Instance)
                .BindClick(SettingsImageButton, vm => vm.ContentViewModel.ShowSettingsCommand)
                .BindClick(view, vm => vm.ContentViewModel.ShowDetailsCommand);
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            var card = DataContext.ContentViewModel;
            MainThreadDispatcher.ExecuteAsync(() => card.IsInVisibleArea = true, nameof(TargetItemViewHolder));
        }

        public override void OnDetachedFromWindow()
        {
            var card = DataContext.ContentViewModel;
            MainThreadDispatcher.ExecuteAsync(() => card.IsInVisibleArea = false, nameof(TargetItemViewHolder));
            base.OnDetachedFromWindow();
        }
    }
}
