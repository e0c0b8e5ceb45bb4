using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.System;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Account;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Drawings.Fillable.Ellipse;
using Mobile.Domain.Drawings.Fillable.Rectangle;
using Mobile.Domain.Drawings.Levels;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Drawings.Selection;
using Mobile.Domain.Drawings.Text;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Protection;
using Mobile.Domain.Time;
using Mobile.Domain.Trade.Calculations;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RectangleSettings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.Validation;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Controls.ColorPicker;
using Mobile.ViewModels.Dialogs.ColorPicker;
using Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Services.Vibration;
using Mobile.ViewModels.Settings;
using Mobile.ViewModels.Validation;
using System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.EquidistantChannel;
using Mobile.ViewModels.Chart.Settings.Parameters;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    public interface IDrawingParameterViewModelFactory
    {
        INamedParameterViewModel CreateDistancePipsParameter(IMainThreadEquidistantPriceChannel equidistantPriceChannel);
        INamedParameterViewModel CreatePriceParameter(IMainThreadDrawing drawing, Func<double?> getValue, Action<double> setValue = null);
        INamedParameterViewModel CreateDateTimeParameter(IMainThreadDrawing drawing, Func<DateTime?> getValue, Action<DateTime?> setValue);
        INamedParameterViewModel CreateHeader(string title);
        IRiskRewardPriceParameterViewModel CreateEntryPriceRiskRewardPriceParameter(string title, IMainThreadRiskRewardDrawing drawing, IThreadSafeContext<ChartOption> chartOptionContext);
        IRiskRewardSizeParameterViewModel CreateRiskRewardSizeParameter(IMainThreadRiskRewardDrawing drawing, ISymbolContext symbolContext);
        IParameterViewModel CreateRiskRewardCalculationValuesParameter(IMainThreadRiskRewardDrawing drawing, IRiskRewardSizeParameterViewModel sizeParameterViewModel, IRiskRewardPriceParameterViewModel priceParameterViewModel);
        IParameterViewModel CreateRiskRewardOrderTypeParameter(IMainThreadRiskRewardDrawing drawing, ISymbolContext symbolContext);
        IParameterViewModel CreateRiskRewardOrderDirectionParameter(IMainThreadRiskRewardDrawing drawing);
        IParameterViewModel CreateRiskRewardCalculationModeParameter(IMainThreadRiskRewardDrawing drawing);
        IParameterViewModel CreateRiskRewardFixedRatioParameter(IMainThreadRiskRewardDrawing drawing, ISymbolContext symbolContext);
        IParameterViewModel CreateRiskRewardProfitTypeParameter(IMainThreadRiskRewardDrawing drawing);
        IParameterViewModel CreateRiskRewardDrawingProtectionSettingsParameter(ProtectionType protectionType, IMainThreadRiskRewardDrawing drawing);
        INamedParameterViewModel CreateRiskRewardColorAndOpacityRowParameter(IMainThreadRiskRewardDrawing drawing, ProtectionType protectionType);
    }
}
