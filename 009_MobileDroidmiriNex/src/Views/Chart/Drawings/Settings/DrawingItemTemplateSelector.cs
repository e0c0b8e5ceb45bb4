/*
 * Turns each settings row's view model into a recycler view type, and turns that type back into a
 * layout and a holder factory. GetItemViewType runs first for a row. The number it returns is the
 * one later passed to GetItemLayoutId and GetViewHolderCreator, so all three must read the
 * numbering the same way. Numbers 0 to Templates.Length - 1 are this selector's own rows, and any
 * other number is the fallback's type plus FallbackTypeOffset. The static Templates table is the
 * only state the three share.
 */
using System;
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    /// <summary>
    /// Maps each row of a drawing's settings list to a view type (the index of the first template whose test it
    /// passes), its layout and its holder. Rows of other kinds go to the fallback selector, whose view types are
    /// shifted past this selector's own; with no fallback such a row throws ArgumentOutOfRangeException.
    /// </summary>
    public class DrawingItemTemplateSelector : IExtendedTemplateSelector
    {
        /// <summary>
        /// Keeps fallback types clear of this selector's own indices 0 to 15. For example, a
        /// fallback type of 3 is reported as 103, and 103 - 100 gives 3 back. Own and shifted types
        /// stay apart as long as the table has fewer than 100 entries and the fallback's types are
        /// not negative.
        /// </summary>
        private const int FallbackTypeOffset = 100;

        /// <summary>
        /// An entry's index is its view type, and the first test that passes wins, so a view model
        /// matching several tests gets the earliest entry. Reordering the table renumbers every
        /// type. Entries may share a layout (drawing_parameter_price serves three of them) yet
        /// still differ in view type, and so in holder.
        /// </summary>
        private static readonly (Func<object, bool> Matches, int LayoutId, Func<View, IAndroidBindingContext, RecyclerViewHolder> Create)[] Templates =
        [
            (vm => vm is IHeaderDrawingParameterViewModel, Resource.Layout.drawing_parameter_header, (view, context) => new DrawingParameterHeaderItemView(view, context)),
            (vm => vm is LevelDrawingParameterViewModel, Resource.Layout.drawing_parameter_level, (view, context) => new DrawingParameterLevelItemView(view, context)),
            (vm => vm is SwitchBooleanParameterViewModel, Resource.Layout.drawing_parameter_switch, (view, context) => new DrawingParameterSwitchItemView(view, context)),
            (vm => vm is PriceParameterViewModel, Resource.Layout.drawing_parameter_price, (view, context) => new DrawingPriceParameterItemView(view, context)),
            (vm => vm is IColorAndOpacityRowParameterViewModel, Resource.Layout.drawing_parameter_color_and_opacity, (view, context) => new DrawingSettingColorAndOpacityRowItemView(view, context)),
            (vm => vm is DrawingNumberParameterViewModel<int>, Resource.Layout.drawing_parameter_integer, (view, context) => new DrawingSettingIntegerItemView(view, context)),
            (vm => vm is MagnetTypeSelectorParameterViewModel, Resource.Layout.drawing_parameter_magnet_type_selector, (view, context) => new DrawingSettingMagnetTypeSelectorItemView(view, context)),
            (vm => vm is IValueStepSizeParameterViewModel, Resource.Layout.drawing_parameter_price, (view, context) => new DrawingValueStepSizeParameterItemView(view, context)),
            (vm => vm is RiskRewardCalculationValuesParameterViewModel, Resource.Layout.drawing_parameter_price, (view, context) => new DrawingRiskRewardValueParameterItemView(view, context)),
            (vm => vm is IDrawingLevelGroupViewModel, Resource.Layout.drawing_parameter_header, (view, context) => new DrawingLevelGroupItemView(view, context)),
            (vm => vm is IExtendedDrawingLevelViewModel, Resource.Layout.drawing_level, (view, context) => new DrawingLevelItemView(view, context)),
            (vm => vm is ISliderOpacityParameterViewModel, Resource.Layout.drawing_parameter_integer, (view, context) => new DrawingSettingOpacityItemView(view, context)),
            (vm => vm is ITextParameterViewModel, Resource.Layout.drawing_parameter_text, (view, context) => new DrawingParameterTextItemView(view, context)),
            (vm => vm is IRiskRewardChoiceParameterViewModel, Resource.Layout.drawing_parameter_risk_reward_choice, (view, context) => new DrawingRiskRewardChoiceItemView(view, context)),
            (vm => vm is RiskRewardFixedRatioParameterViewModel, Resource.Layout.drawing_parameter_risk_reward_fixed_ratio, (view, context) => new DrawingRiskRewardFixedRatioItemView(view, context)),
            (vm => vm is RiskRewardDrawingProtectionSettingsParameterViewModel, Resource.Layout.drawing_parameter_risk_reward_protection, (view, context) => new DrawingRiskRewardProtectionSettingsItemView(view, context)),
        ];

        /// <summary>
        /// May be null. It is only read, through Fallback, for a row or a type outside the table.
        /// </summary>
        private readonly IExtendedTemplateSelector _fallbackSelector;

        public DrawingItemTemplateSelector(IExtendedTemplateSelector fallbackSelector)
        {
            _fallbackSelector = fallbackSelector;
        }

        public int GetItemViewType(object viewModel)
        {
            // FindIndex gives -1 when no test passes. A null view model fails every is test, so it
            // always goes to the fallback. Example: a SwitchBooleanParameterViewModel that matches
            // neither earlier test gets type 2.
            int index = Array.FindIndex(Templates, template => template.Matches(viewModel));
            return index >= 0 ? index : Fallback().GetItemViewType(viewModel) + FallbackTypeOffset;
        }

        /// <summary>
        /// A type from 0 to 15 reads the table. Any other type, such as 103, is shifted back to 3
        /// and asked of the fallback.
        /// </summary>
        public int GetItemLayoutId(int viewTypeId)
            => IsOwn(viewTypeId) ? Templates[viewTypeId].LayoutId : Fallback().GetItemLayoutId(viewTypeId - FallbackTypeOffset);

        /// <summary>
        /// Routed the same way as GetItemLayoutId. It returns the factory itself; no holder is
        /// created here.
        /// </summary>
        public Func<View, IAndroidBindingContext, RecyclerViewHolder> GetViewHolderCreator(int viewType)
            => IsOwn(viewType) ? Templates[viewType].Create : Fallback().GetViewHolderCreator(viewType - FallbackTypeOffset);

        /// <summary>
        /// Guards the Templates[...] reads above, so an out-of-range type is routed to the fallback
        /// instead of throwing IndexOutOfRangeException.
        /// </summary>
        private static bool IsOwn(int viewType) => viewType >= 0 && viewType < Templates.Length;

        /// <summary>
        /// Throws without a message or parameter name when no fallback was given, so an unknown row
        /// kind fails at its first lookup.
        /// </summary>
        private IExtendedTemplateSelector Fallback() => _fallbackSelector ?? throw new ArgumentOutOfRangeException();
    }
}
