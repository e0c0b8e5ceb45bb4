using System;
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Views.Controls.RecyclerView;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.Droid.miriNex.Views.Chart.Drawings.Settings
{
    /// <summary>
    /// Maps each row of a drawing's settings list to a view type, its layout and its holder. Rows of
    /// other kinds go to the fallback selector, whose view types are shifted past this selector's
    /// own; with no fallback such a row throws ArgumentOutOfRangeException.
    /// </summary>
    public class DrawingItemTemplateSelector : IExtendedTemplateSelector
    {
        private const int HeaderTypeId = 0;
        private const int LevelTypeId = 1;
        private const int SwitchTypeId = 2;
        private const int PriceTypeId = 3;
        private const int ColorAndOpacityTypeId = 4;
        private const int IntegerTypeId = 5;
        private const int MagnetTypeSelectorTypeId = 6;
        private const int FallbackTypeOffset = 100;

        private readonly IExtendedTemplateSelector _fallbackSelector;

        public DrawingItemTemplateSelector(IExtendedTemplateSelector fallbackSelector)
        {
            _fallbackSelector = fallbackSelector;
        }

        public int GetItemViewType(object viewModel)
        {
            switch (viewModel)
            {
                case IHeaderDrawingParameterViewModel _:
                    return HeaderTypeId;
                case LevelDrawingParameterViewModel _:
                    return LevelTypeId;
                case SwitchBooleanParameterViewModel _:
                    return SwitchTypeId;
                case PriceParameterViewModel _:
                    return PriceTypeId;
                case IColorAndOpacityRowParameterViewModel _:
                    return ColorAndOpacityTypeId;
                case DrawingNumberParameterViewModel<int> _:
                    return IntegerTypeId;
                case MagnetTypeSelectorParameterViewModel _:
                    return MagnetTypeSelectorTypeId;
                default:
                    return Fallback().GetItemViewType(viewModel) + FallbackTypeOffset;
            }
        }

        public int GetItemLayoutId(int viewTypeId)
        {
            switch (viewTypeId)
            {
                case HeaderTypeId:
                    return Resource.Layout.drawing_parameter_header;
                case LevelTypeId:
                    return Resource.Layout.drawing_parameter_level;
                case SwitchTypeId:
                    return Resource.Layout.drawing_parameter_switch;
                case PriceTypeId:
                    return Resource.Layout.drawing_parameter_price;
                case ColorAndOpacityTypeId:
                    return Resource.Layout.drawing_parameter_color_and_opacity;
                case IntegerTypeId:
                    return Resource.Layout.drawing_parameter_integer;
                case MagnetTypeSelectorTypeId:
                    return Resource.Layout.drawing_parameter_magnet_type_selector;
                default:
                    return Fallback().GetItemLayoutId(viewTypeId - FallbackTypeOffset);
            }
        }

        public Func<View, IAndroidBindingContext, RecyclerViewHolder> GetViewHolderCreator(int viewType)
        {
            switch (viewType)
            {
                case HeaderTypeId:
                    return (view, context) => new DrawingParameterHeaderItemView(view, context);
                case LevelTypeId:
                    return (view, context) => new DrawingParameterLevelItemView(view, context);
                case SwitchTypeId:
                    return (view, context) => new DrawingParameterSwitchItemView(view, context);
                case PriceTypeId:
                    return (view, context) => new DrawingPriceParameterItemView(view, context);
                case ColorAndOpacityTypeId:
                    return (view, context) => new DrawingSettingColorAndOpacityRowItemView(view, context);
                case IntegerTypeId:
                    return (view, context) => new DrawingSettingIntegerItemView(view, context);
                case MagnetTypeSelectorTypeId:
                    return (view, context) => new DrawingSettingMagnetTypeSelectorItemView(view, context);
                default:
                    return Fallback().GetViewHolderCreator(viewType - FallbackTypeOffset);
            }
        }

        private IExtendedTemplateSelector Fallback() => _fallbackSelector ?? throw new ArgumentOutOfRangeException();
    }
}
