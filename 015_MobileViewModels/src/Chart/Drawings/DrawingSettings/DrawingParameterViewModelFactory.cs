/*
 * Builds the view models behind each row of a chart drawing's settings screen: toggles, sliders,
 * colour pickers, price, date, pip and size inputs, headers, and the risk-reward panels. Every
 * Create method takes the drawing (or part of it), wraps the property it edits in a getter and
 * setter lambda or passes the drawing itself, and adds whichever injected services that row needs.
 * The lambdas capture the drawing, so each row reads and writes the live property instead of a
 * copy taken at creation. The class keeps no per-drawing state. The risk-reward summary row is
 * built from a size row and a price row, so a caller must create those two with this factory
 * first.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.System;
using Core.Tools.Threading.Dispatcher;
using System;
using Mobile.Domain.Account;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Beam;
using Mobile.Domain.Drawings.EquidistantChannel;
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
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.EllipseSettings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RectangleSettings;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.Validation;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels;
using Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Controls.ColorPicker;
using Mobile.ViewModels.Dialogs.ColorPicker;
using Mobile.ViewModels.Dialogs.ColorPicker.Custom;
using Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Services.Vibration;
using Mobile.ViewModels.Settings;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings
{
    /// <summary>
    /// Exported under the interface type, so consumers get this implementation by asking the
    /// container for IDrawingParameterViewModelFactory.
    /// </summary>
    [Export(typeof(IDrawingParameterViewModelFactory))]
    public sealed class DrawingParameterViewModelFactory : IDrawingParameterViewModelFactory
    {
        /// <summary>
        /// All fields are readonly and set once in the constructor, and there are no other fields.
        /// One instance can therefore build rows for any number of drawings without one drawing's
        /// rows affecting another's.
        /// </summary>
        private readonly IAccountCalculatedInfoProvider _accountCalculatedInfoProvider;
        private readonly IAlertMessageService _alertMessageService;
        private readonly IAsyncMobileRelayCommandFactory _asyncMobileRelayCommandFactory;
        private readonly IBrokerSpecificStringsProvider _brokerSpecificStringsProvider;
        private readonly ICustomColorSelectionService _customColorSelectionService;
        private readonly IDepositAssetProvider _depositAssetProvider;
        private readonly IDepositDeferExchangerWrapperFactory _depositDeferExchangerWrapperFactory;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// The field name differs from its type name. The value is handed as the last argument to
        /// every ColorRowDrawingParameterViewModel built here.
        /// </summary>
        private readonly IColorViewModelFactory _drawingSheetSelectableColorViewModelFactory;
        private readonly IEllipseSelectedPointPositionDetectionService _ellipseSelectedPointPositionDetectionService;
        private readonly IFullScreenChartSymbolProvider _fullScreenChartSymbolProvider;
        /// <summary>
        /// Injected as a concrete class rather than an interface. The same instance is shared by
        /// every integer row this factory creates.
        /// </summary>
        private readonly IntegerParameterViewModelValidator _integerParameterViewModelValidator;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;
        private readonly IMoneyFormatter _moneyFormatter;
        private readonly INavigationCommandFactory _navigationCommandFactory;
        private readonly IPipsCalculationService _pipsCalculationService;
        /// <summary>
        /// Concrete validator shared by every PriceParameterViewModel this factory builds.
        /// </summary>
        private readonly PriceParameterViewModelValidator _priceParameterViewModelValidator;
        private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
        private readonly IProfitCalculationService _profitCalculationService;
        private readonly IQuickTradeService _quickTradeService;
        private readonly IRectangleSelectedPointPositionDetectionService _rectangleSelectedPointPositionDetectionService;
        private readonly IRiskRewardCalculationValuesParameterViewModelValidator _riskRewardCalculationValuesParameterViewModelValidator;
        private readonly IRiskRewardGetStepsForValidSizeService _riskRewardGetStepsForValidSizeService;
        private readonly IRiskRewardValueCalculationService _riskRewardValueCalculationService;
        private readonly IStandardColorPaletteProvider _standardColorPaletteProvider;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
        private readonly IUISizeKindProvider _uiSizeKindProvider;
        private readonly IUserTimeService _userTimeService;
        private readonly IValidationAdapterFactory _validationAdapterFactory;
        private readonly IVibrationService _vibrationService;

        /// <summary>
        /// Only stores each dependency, with no null checks. A missing service goes unnoticed until
        /// a Create method passes it to a view model that uses it.
        /// </summary>
        public DrawingParameterViewModelFactory(IMainThreadDispatcher mainThreadDispatcher,
            IntegerParameterViewModelValidator integerParameterViewModelValidator,
            PriceParameterViewModelValidator priceParameterViewModelValidator,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IPipsCalculationService pipsCalculationService,
            IUserTimeService userTimeService,
            IStandardColorPaletteProvider standardColorPaletteProvider,
            ICustomColorSelectionService customColorSelectionService,
            IColorViewModelFactory drawingSheetSelectableColorViewModelFactory,
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            IRectangleSelectedPointPositionDetectionService rectangleSelectedPointPositionDetectionService,
            IEllipseSelectedPointPositionDetectionService ellipseSelectedPointPositionDetectionService,
            IFullScreenChartSymbolProvider fullScreenChartSymbolProvider,
            INavigationCommandFactory navigationCommandFactory,
            IDialogService dialogService,
            IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
            IAlertMessageService alertMessageService,
            IValidationAdapterFactory validationAdapterFactory,
            IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
            ITradingAccountInfoRepository tradingAccountInfoRepository,
            IDepositAssetProvider depositAssetProvider,
            IMoneyFormatter moneyFormatter,
            IRiskRewardCalculationValuesParameterViewModelValidator riskRewardCalculationValuesParameterViewModelValidator,
            IRiskRewardValueCalculationService riskRewardValueCalculationService,
            IDepositDeferExchangerWrapperFactory depositDeferExchangerWrapperFactory,
            IBrokerSpecificStringsProvider brokerSpecificStringsProvider,
            IUISizeKindProvider uiSizeKindProvider,
            IQuickTradeService quickTradeService,
            IRiskRewardGetStepsForValidSizeService riskRewardGetStepsForValidSizeService,
            IProfitCalculationService profitCalculationService,
            IVibrationService vibrationService)
        {
            _mainThreadDispatcher = mainThreadDispatcher;
            _integerParameterViewModelValidator = integerParameterViewModelValidator;
            _priceParameterViewModelValidator = priceParameterViewModelValidator;
            _privateCancellationTokenFactory = privateCancellationTokenFactory;
            _pipsCalculationService = pipsCalculationService;
            _userTimeService = userTimeService;
            _standardColorPaletteProvider = standardColorPaletteProvider;
            _customColorSelectionService = customColorSelectionService;
            _drawingSheetSelectableColorViewModelFactory = drawingSheetSelectableColorViewModelFactory;
            _mobileRelayCommandFactory = mobileRelayCommandFactory;
            _rectangleSelectedPointPositionDetectionService = rectangleSelectedPointPositionDetectionService;
            _ellipseSelectedPointPositionDetectionService = ellipseSelectedPointPositionDetectionService;
            _fullScreenChartSymbolProvider = fullScreenChartSymbolProvider;
            _navigationCommandFactory = navigationCommandFactory;
            _dialogService = dialogService;
            _asyncMobileRelayCommandFactory = asyncMobileRelayCommandFactory;
            _alertMessageService = alertMessageService;
            _validationAdapterFactory = validationAdapterFactory;
            _accountCalculatedInfoProvider = accountCalculatedInfoProvider;
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _depositAssetProvider = depositAssetProvider;
            _moneyFormatter = moneyFormatter;
            _riskRewardCalculationValuesParameterViewModelValidator = riskRewardCalculationValuesParameterViewModelValidator;
            _riskRewardValueCalculationService = riskRewardValueCalculationService;
            _depositDeferExchangerWrapperFactory = depositDeferExchangerWrapperFactory;
            _brokerSpecificStringsProvider = brokerSpecificStringsProvider;
            _uiSizeKindProvider = uiSizeKindProvider;
            _quickTradeService = quickTradeService;
            _riskRewardGetStepsForValidSizeService = riskRewardGetStepsForValidSizeService;
            _profitCalculationService = profitCalculationService;
            _vibrationService = vibrationService;
        }

        /// <summary>
        /// The channel stores Distance as a double and the pips view model works in decimal, so the
        /// getter and setter convert in both directions. A double-to-decimal cast throws
        /// OverflowException for NaN, infinity, or magnitudes beyond decimal's range.
        /// </summary>
        public INamedParameterViewModel CreateDistancePipsParameter(IMainThreadEquidistantPriceChannel equidistantPriceChannel)
        {
            return new PipsParameterViewModel(
                equidistantPriceChannel,
                () => (decimal) equidistantPriceChannel.Distance, 
                value =>
                {
                    // GetValueOrDefault turns a cleared (null) input into 0. For example, emptying
                    // the field sets Distance to 0.0, not the previous value.
                    equidistantPriceChannel.Distance = (double) value.GetValueOrDefault();
                    // Raised after Distance is assigned, so anything that listens for point
                    // updates reads the new distance. Without this call, changing the property
                    // alone does not announce the update.
                    equidistantPriceChannel.RaisePointsUpdatedFromMainThread();
                },
                MobileStrings.PipsInPlural, 
                _fullScreenChartSymbolProvider, 
                _privateCancellationTokenFactory, 
                _pipsCalculationService);
        }

        /// <summary>
        /// setValue defaults to null and is passed through unchanged. Whether a null setter makes
        /// the row read-only depends on PriceParameterViewModel. getValue returns a nullable
        /// double, so the row can show no price at all.
        /// </summary>
        public INamedParameterViewModel CreatePriceParameter(IMainThreadDrawing drawing, Func<double?> getValue, Action<double> setValue = null)
        {
            return new PriceParameterViewModel(
                MobileStrings.Price, 
                drawing,
                getValue,
                setValue,
                _priceParameterViewModelValidator,
                _fullScreenChartSymbolProvider, 
                _privateCancellationTokenFactory,
                _mainThreadDispatcher,
                _validationAdapterFactory);
        }

        /// <summary>
        /// Unlike the price row, the setter here takes a nullable DateTime, so a null value is
        /// passed straight to the caller's setter.
        /// </summary>
        public INamedParameterViewModel CreateDateTimeParameter(IMainThreadDrawing drawing, Func<DateTime?> getValue, Action<DateTime?> setValue)
        {
            return new DateTimeParameterViewModel(
                MobileStrings.Date, 
                drawing,
                getValue,
                setValue,
                _userTimeService);
        }

        /// <summary>
        /// The explicit cast assumes the object also implements IMainThreadDrawing. If it
        /// implements only IShowPrices, the cast throws InvalidCastException when this method runs,
        /// before any view model exists.
        /// </summary>
        public INamedParameterViewModel CreateShowPricesParameter(IShowPrices drawingWithShowPrices)
        {
            return new SwitchBooleanParameterViewModel(
                MobileStrings.ShowPrices,
                (IMainThreadDrawing) drawingWithShowPrices,
                () => drawingWithShowPrices.ShowPrices,
                value => drawingWithShowPrices.ShowPrices = value);
        }

        /// <summary>
        /// Returns the plain IParameterViewModel rather than the named variant, and takes no
        /// services, only the level itself.
        /// </summary>
        public IParameterViewModel CreateDrawingLevelParameter(IDrawingLevel drawingLevel)
        {
            return new LevelDrawingParameterViewModel(drawingLevel);
        }

        /// <summary>
        /// A static title row. The title string is used as given and no drawing is attached.
        /// </summary>
        public INamedParameterViewModel CreateHeader(string title)
        {
            return new HeaderDrawingParameterViewModel(title);
        }

        /// <summary>
        /// Takes the selected shape plus the rectangle, and uses the rectangle-specific detection
        /// service to decide which point's coordinates the header describes.
        /// </summary>
        public INamedParameterViewModel CreateRectangleCoordinatesHeader(RectangleSelectedShape shape, IMainThreadRectangle mainThreadRectangle)
        {
            return new RectangleCoordinatesHeaderViewModel(shape, mainThreadRectangle, _rectangleSelectedPointPositionDetectionService);
        }

        /// <summary>
        /// Same shape argument type as the rectangle header, but paired with the ellipse detection
        /// service, so ellipse point positions are worked out separately from rectangles.
        /// </summary>
        public INamedParameterViewModel CreateEllipseCoordinatesHeader(RectangleSelectedShape shape, IMainThreadEllipse mainThreadEllipse)
        {
            return new EllipseCoordinatesHeaderViewModel(shape, mainThreadEllipse, _ellipseSelectedPointPositionDetectionService);
        }

        /// <summary>
        /// Same cast requirement as the show-prices toggle: the drawing must also be an
        /// IMainThreadDrawing, or InvalidCastException is thrown here.
        /// </summary>
        public INamedParameterViewModel CreateExtendToInfinity(IDrawingWithExtendToInfinityOption drawing)
        {
            return new SwitchBooleanParameterViewModel(
                MobileStrings.ExtendToInfinity,
                (IMainThreadDrawing) drawing,
                () => drawing.ExtendToInfinity,
                value => drawing.ExtendToInfinity = value);
        }

        /// <summary>
        /// Same cast requirement: a drawing that offers ShowAngle but is not an IMainThreadDrawing
        /// makes the cast throw.
        /// </summary>
        public INamedParameterViewModel CreateShowAngle(IDrawingWithShowAngleOption drawing)
        {
            return new SwitchBooleanParameterViewModel(
                MobileStrings.ShowAngle,
                (IMainThreadDrawing) drawing,
                () => drawing.ShowAngle,
                value => drawing.ShowAngle = value);
        }

        /// <summary>
        /// IMainThreadText is passed without a cast, because the text interface is accepted
        /// directly as the drawing argument.
        /// </summary>
        public INamedParameterViewModel CreateIsBoldRowParameter(IMainThreadText mainThreadText)
        {
            return new SwitchBooleanParameterViewModel(
                MobileStrings.Bold,
                mainThreadText,
                () => mainThreadText.IsBold,
                value => mainThreadText.IsBold = value);
        }

        /// <summary>
        /// Mirror of the bold toggle, bound to IsItalic instead of IsBold.
        /// </summary>
        public INamedParameterViewModel CreateIsItalicRowParameter(IMainThreadText mainThreadText)
        {
            return new SwitchBooleanParameterViewModel(
                MobileStrings.Italic,
                mainThreadText,
                () => mainThreadText.IsItalic,
                value => mainThreadText.IsItalic = value);
        }

        /// <summary>
        /// The min and max opacity are read once, when the slider is built, while the current value
        /// goes through a lambda on every read. If the drawing's limits changed later, this slider
        /// would keep the old bounds.
        /// </summary>
        public INamedParameterViewModel CreateTextOpacity(IMainThreadText textDrawing)
        {
            return new SliderOpacityDrawingParameterViewModel(
                textDrawing.MinTextOpacity,
                textDrawing.MaxTextOpacity, 
                () => textDrawing.TextColorOpacityPercent,
                value => textDrawing.TextColorOpacityPercent = value,
                textDrawing);
        }

        /// <summary>
        /// Same pattern as the text opacity slider, using the border limits and
        /// BorderOpacityPercent. The bounds are again fixed at creation.
        /// </summary>
        public INamedParameterViewModel CreateTextBorderOpacity(IMainThreadText textDrawing)
        {
            return new SliderOpacityDrawingParameterViewModel(
                textDrawing.MinBorderOpacity,
                textDrawing.MaxBorderOpacity, 
                () => textDrawing.BorderOpacityPercent,
                value => textDrawing.BorderOpacityPercent = value,
                textDrawing);
        }

        /// <summary>
        /// Background variant. It reads MinBackgroundOpacity and MaxBackgroundOpacity once and
        /// binds BackgroundColorOpacityPercent live.
        /// </summary>
        public INamedParameterViewModel CreateTextBackgroundOpacity(IMainThreadText textDrawing)
        {
            return new SliderOpacityDrawingParameterViewModel(
                textDrawing.MinBackgroundOpacity,
                textDrawing.MaxBackgroundOpacity,
                () => textDrawing.BackgroundColorOpacityPercent,
                value => textDrawing.BackgroundColorOpacityPercent = value,
                textDrawing);
        }

        /// <summary>
        /// The only risk-reward selector row that also receives the symbol context, in addition to
        /// the command factory.
        /// </summary>
        public IParameterViewModel CreateRiskRewardOrderTypeParameter(IMainThreadRiskRewardDrawing drawing, ISymbolContext symbolContext)
        {
            return new RiskRewardOrderTypeParameterViewModel(drawing, _mobileRelayCommandFactory, symbolContext);
        }

        /// <summary>
        /// Built from the drawing and relay commands only. No symbol or account services are
        /// involved.
        /// </summary>
        public IParameterViewModel CreateRiskRewardOrderDirectionParameter(IMainThreadRiskRewardDrawing drawing)
        {
            return new RiskRewardOrderDirectionParameterViewModel(drawing, _mobileRelayCommandFactory);
        }

        /// <summary>
        /// Same shape as the direction row: the drawing plus the command factory.
        /// </summary>
        public IParameterViewModel CreateRiskRewardCalculationModeParameter(IMainThreadRiskRewardDrawing drawing)
        {
            return new RiskRewardCalculationModeParameterViewModel(drawing, _mobileRelayCommandFactory);
        }

        /// <summary>
        /// Receives the symbol context but no command factory, unlike the other risk-reward
        /// selector rows.
        /// </summary>
        public IParameterViewModel CreateRiskRewardFixedRatioParameter(IMainThreadRiskRewardDrawing drawing, ISymbolContext symbolContext)
        {
            return new RiskRewardFixedRatioParameterViewModel(drawing, symbolContext);
        }

        /// <summary>
        /// General-purpose version of the text opacity sliders for any drawing that exposes
        /// OpacityPercent. The min and max are captured when this method runs.
        /// </summary>
        public INamedParameterViewModel CreateOpacitySlider(IMainThreadDrawingWithOpacity drawing)
        {
            return new SliderOpacityDrawingParameterViewModel(
                drawing.MinOpacity,
                drawing.MaxOpacity, 
                () => drawing.OpacityPercent,
                value => drawing.OpacityPercent = value,
                drawing);
        }

        /// <summary>
        /// Gets the navigation command factory, so this row can take the user to a separate levels
        /// screen instead of editing values inline.
        /// </summary>
        public IParameterViewModel CreateDrawingLevels(IMainThreadDrawing drawing)
        {
            return new DrawingLevelsParameterViewModel(drawing, _navigationCommandFactory);
        }

        /// <summary>
        /// One of two magnet-type controls. This one uses the alert message service and plain relay
        /// commands.
        /// </summary>
        public IParameterViewModel CreateThreeButtonsMagnetType(IMainThreadDrawing drawing)
        {
            return new MagnetTypeThreeButtonsParameterViewModel(drawing, _alertMessageService, _mobileRelayCommandFactory);
        }

        /// <summary>
        /// The alternative magnet control. It opens a selection through the dialog service and uses
        /// async commands, so callers choose between this and the three-button form.
        /// </summary>
        public IParameterViewModel CreateMagnetTypeSelector(IMainThreadDrawing drawing)
        {
            return new MagnetTypeSelectorParameterViewModel(drawing, _dialogService, _asyncMobileRelayCommandFactory);
        }

        /// <summary>
        /// Unlike most rows, no drawing object is passed, only the getter, setter and validation
        /// adapter factory. The view model therefore sees just the Text property.
        /// </summary>
        public ITextParameterViewModel CreateTextParameter(IMainThreadText mainThreadText)
        {
            return new TextParameterViewModel(
                () => mainThreadText.Text,
                value => mainThreadText.Text = value, 
                _validationAdapterFactory);
        }

        /// <summary>
        /// Text size is an integer row checked by the shared integer validator. It is given
        /// minValue 1 and maxValue 76 as its allowed bounds.
        /// </summary>
        public INamedParameterViewModel CreateTextSizeRowParameter(IMainThreadText mainThreadText)
        {
            return new DrawingNumberParameterViewModel<int>(
                _integerParameterViewModelValidator,
                _validationAdapterFactory,
                MobileStrings.Size_ForTextSize,
                mainThreadText,
                () => mainThreadText.TextSize,
                value => mainThreadText.TextSize = value,
                1,
                minValue: 1,
                maxValue: 76
                );
        }

        /// <summary>
        /// Combines a full colour picker with the same opacity slider CreateTextOpacity builds.
        /// Both the combined row and a standalone slider would write TextColorOpacityPercent if a
        /// caller shows both.
        /// </summary>
        public INamedParameterViewModel CreateTextColorAndOpacityRowParameter(IMainThreadText textDrawing)
        {
            // This colour row, unlike DrawingColorParameterViewModel, gets the command factory,
            // the standard palette, the custom colour service and the colour view model factory.
            // Those let it open the palette and custom picker.
            var colorParameter = new ColorRowDrawingParameterViewModel(
                textDrawing,
                () => textDrawing.TextArgb,
                color => textDrawing.TextArgb = color,
                MobileStrings.Color,
                _mobileRelayCommandFactory,
                _standardColorPaletteProvider,
                _customColorSelectionService,
                _drawingSheetSelectableColorViewModelFactory);

            // The slider bounds are evaluated here, once. The current opacity is read through the
            // lambda each time.
            return new ColorAndOpacityRowParameterViewModel(colorParameter, 
                new SliderOpacityDrawingParameterViewModel(
                    textDrawing.MinTextOpacity,
                    textDrawing.MaxTextOpacity, 
                    () => textDrawing.TextColorOpacityPercent,
                    value => textDrawing.TextColorOpacityPercent = value,
                    textDrawing)
                );
        }

        /// <summary>
        /// Border variant of the colour-and-opacity row. It reads and writes BorderArgb and
        /// BorderOpacityPercent, with the border limits fixed at creation.
        /// </summary>
        public INamedParameterViewModel CreateTextBorderColorAndOpacityRowParameter(IMainThreadText textDrawing)
        {
            // The label is MobileStrings.Color for the text, border and background rows alike.
            // Callers tell them apart by where they place the row, for example under a header.
            var colorParameter = new ColorRowDrawingParameterViewModel(
                textDrawing,
                () => textDrawing.BorderArgb,
                color => textDrawing.BorderArgb = color,
                MobileStrings.Color,
                _mobileRelayCommandFactory,
                _standardColorPaletteProvider,
                _customColorSelectionService,
                _drawingSheetSelectableColorViewModelFactory);

            return new ColorAndOpacityRowParameterViewModel(colorParameter, 
                new SliderOpacityDrawingParameterViewModel(
                    textDrawing.MinBorderOpacity,
                    textDrawing.MaxBorderOpacity, 
                    () => textDrawing.BorderOpacityPercent,
                    value => textDrawing.BorderOpacityPercent = value,
                    textDrawing)
                );
        }

        /// <summary>
        /// Background variant. It binds BackgroundArgb and BackgroundColorOpacityPercent, using the
        /// background opacity limits.
        /// </summary>
        public INamedParameterViewModel CreateTextBackgroundColorAndOpacityRowParameter(IMainThreadText textDrawing)
        {
            var colorParameter = new ColorRowDrawingParameterViewModel(
                textDrawing,
                () => textDrawing.BackgroundArgb,
                color => textDrawing.BackgroundArgb = color,
                MobileStrings.Color,
                _mobileRelayCommandFactory,
                _standardColorPaletteProvider,
                _customColorSelectionService,
                _drawingSheetSelectableColorViewModelFactory);

            return new ColorAndOpacityRowParameterViewModel(colorParameter, 
                new SliderOpacityDrawingParameterViewModel(
                    textDrawing.MinBackgroundOpacity,
                    textDrawing.MaxBackgroundOpacity, 
                    () => textDrawing.BackgroundColorOpacityPercent,
                    value => textDrawing.BackgroundColorOpacityPercent = value,
                    textDrawing)
                );
        }

        /// <summary>
        /// Simpler colour row without the palette, custom-colour or command services. It only binds
        /// the text colour through the lambdas.
        /// </summary>
        public INamedParameterViewModel CreateTextColorParameter(IMainThreadText textDrawing)
        {
            return new DrawingColorParameterViewModel(
                () => textDrawing.TextArgb,
                color => textDrawing.TextArgb = color,
                MobileStrings.Color,
                textDrawing);
        }

        /// <summary>
        /// Same lightweight colour row, bound to BorderArgb.
        /// </summary>
        public INamedParameterViewModel CreateTextBorderColorParameter(IMainThreadText textDrawing)
        {
            return new DrawingColorParameterViewModel(
                () => textDrawing.BorderArgb,
                color => textDrawing.BorderArgb = color,
                MobileStrings.Color,
                textDrawing);
        }

        /// <summary>
        /// Same lightweight colour row, bound to BackgroundArgb.
        /// </summary>
        public INamedParameterViewModel CreateTextBackgroundColorParameter(IMainThreadText textDrawing)
        {
            return new DrawingColorParameterViewModel(
                () => textDrawing.BackgroundArgb,
                color => textDrawing.BackgroundArgb = color,
                MobileStrings.Color,
                textDrawing);
        }

        /// <summary>
        /// Passes the protection type straight through. The view model decides from it whether the
        /// risk or the reward side is edited.
        /// </summary>
        public IParameterViewModel CreateRiskRewardDrawingProtectionSettingsParameter(ProtectionType protectionType, IMainThreadRiskRewardDrawing drawing)
        {
            return new RiskRewardDrawingProtectionSettingsParameterViewModel(protectionType, drawing);
        }
        
        /// <summary>
        /// A new validator is built for each call and bound to this drawing. ProtectionType.Risk
        /// gets the SL validator, and every other value, Reward included, gets the TP validator.
        /// For example, passing Reward yields
        /// RiskRewardPriceTpParameterViewModelValidator(drawing).
        /// </summary>
        public IValueStepSizeParameterViewModel CreateProtectionRiskRewardPriceParameter(string title, IMainThreadRiskRewardDrawing drawing, ProtectionType protectionType, IThreadSafeContext<ChartOption> chartOptionContext)
        {
            return new ProtectionRiskRewardPriceParameterViewModel(drawing, protectionType, title, _fullScreenChartSymbolProvider, _pipsCalculationService, _riskRewardValueCalculationService, _tradingAccountInfoRepository, _depositDeferExchangerWrapperFactory, _accountCalculatedInfoProvider, _uiSizeKindProvider, _depositAssetProvider, _riskRewardGetStepsForValidSizeService, _profitCalculationService, _mobileRelayCommandFactory, chartOptionContext, _alertMessageService, _vibrationService,
                protectionType == ProtectionType.Risk ? new RiskRewardPriceSlParameterViewModelValidator(drawing) : new RiskRewardPriceTpParameterViewModelValidator(drawing), _validationAdapterFactory);
        }

        /// <summary>
        /// Takes the same services as the protection price row but no validator or validation
        /// adapter factory. Its return type is the price interface that
        /// CreateRiskRewardCalculationValuesParameter accepts, so this row can feed the summary.
        /// </summary>
        public IRiskRewardPriceParameterViewModel CreateEntryPriceRiskRewardPriceParameter(string title, IMainThreadRiskRewardDrawing drawing, IThreadSafeContext<ChartOption> chartOptionContext)
        {
            return new EntryPriceRiskRewardPriceParameterViewModel(
                drawing, 
                title,
                _fullScreenChartSymbolProvider, 
                _pipsCalculationService, 
                _riskRewardValueCalculationService, 
                _tradingAccountInfoRepository, 
                _depositDeferExchangerWrapperFactory, 
                _accountCalculatedInfoProvider, 
                _uiSizeKindProvider,
                _depositAssetProvider, 
                _riskRewardGetStepsForValidSizeService, 
                _profitCalculationService, 
                _mobileRelayCommandFactory, 
                chartOptionContext, 
                _alertMessageService, 
                _vibrationService);
        }

        /// <summary>
        /// protectionType is captured by every lambda. Reward selects the reward colour and opacity
        /// properties, and any other value selects the risk ones. The min and max opacity are
        /// chosen the same way but evaluated only once, here.
        /// </summary>
        public INamedParameterViewModel CreateRiskRewardColorAndOpacityRowParameter(IMainThreadRiskRewardDrawing drawing, ProtectionType protectionType)
        {
            var colorParameter = new ColorRowDrawingParameterViewModel(
                drawing,
                () => protectionType == ProtectionType.Reward ? drawing.RewardColor : drawing.RiskColor,
                color =>
                {
                    // The else branch catches every value other than Reward, so any type that is
                    // not Reward edits RiskColor.
                    if(protectionType == ProtectionType.Reward)
                        drawing.RewardColor = color;
                    else
                        drawing.RiskColor = color;
                },
                MobileStrings.Color,
                _mobileRelayCommandFactory,
                _standardColorPaletteProvider,
                _customColorSelectionService,
                _drawingSheetSelectableColorViewModelFactory);
                
            // The slider's getter and setter repeat the Reward-or-else test on each call, matching
            // the colour row's branch choice.
            return new ColorAndOpacityRowParameterViewModel(colorParameter,
                new SliderOpacityDrawingParameterViewModel(
                    protectionType == ProtectionType.Reward ? drawing.RewardMinOpacity : drawing.RiskMinOpacity,
                    protectionType == ProtectionType.Reward ? drawing.RewardMaxOpacity : drawing.RiskMaxOpacity,
                    () => protectionType == ProtectionType.Reward ? drawing.RewardOpacityPercent : drawing.RiskOpacityPercent,
                    value =>
                    {
                        // Same split as the colour setter: non-Reward values write
                        // RiskOpacityPercent.
                        if(protectionType == ProtectionType.Reward)
                            drawing.RewardOpacityPercent = value;
                        else
                            drawing.RiskOpacityPercent = value;
                    },
                    drawing));
        }

        /// <summary>
        /// Built from the drawing and relay commands, like the other risk-reward selector rows.
        /// </summary>
        public IParameterViewModel CreateRiskRewardProfitTypeParameter(IMainThreadRiskRewardDrawing drawing)
        {
            return new RiskRewardProfitTypeParameterViewModel(drawing, _mobileRelayCommandFactory);
        }

        /// <summary>
        /// Gets the same account, deposit, profit and step services as the price rows, plus the
        /// validation adapter factory. The pips value can therefore be tied to the account and size
        /// calculations the price rows use. The label is fixed to the plural pips string.
        /// </summary>
        public IValueStepSizeParameterViewModel CreateRiskRewardPipsParameter(IMainThreadRiskRewardDrawing drawing, ProtectionType parameterType, IThreadSafeContext<ChartOption> chartOptionContext)
        {
            return new RiskRewardPipsParameterViewModel(
                drawing,
                parameterType,
                MobileStrings.PipsInPlural,
                _fullScreenChartSymbolProvider,
                _pipsCalculationService,
                _riskRewardValueCalculationService,
                _tradingAccountInfoRepository,
                _depositDeferExchangerWrapperFactory,
                _accountCalculatedInfoProvider,
                _uiSizeKindProvider,
                _depositAssetProvider,
                _riskRewardGetStepsForValidSizeService,
                _profitCalculationService,
                _mobileRelayCommandFactory,
                chartOptionContext,
                _alertMessageService,
                _vibrationService, _validationAdapterFactory);
        }

        /// <summary>
        /// Returns the size interface that CreateRiskRewardCalculationValuesParameter takes. It
        /// also gets the quick trade service and broker-specific strings, which no other row here
        /// receives.
        /// </summary>
        public IRiskRewardSizeParameterViewModel CreateRiskRewardSizeParameter(IMainThreadRiskRewardDrawing drawing, ISymbolContext symbolContext)
        {
            return new RiskRewardSizeParameterViewModel(
                drawing,
                _tradingAccountInfoRepository,
                _accountCalculatedInfoProvider,
                _riskRewardValueCalculationService,
                _depositDeferExchangerWrapperFactory,
                _depositAssetProvider,
                _quickTradeService,
                symbolContext,
                _uiSizeKindProvider,
                _brokerSpecificStringsProvider,
                _profitCalculationService);
        }

        /// <summary>
        /// The summary row depends on the size and price rows passed in, so those must be created
        /// first, typically by CreateRiskRewardSizeParameter and
        /// CreateEntryPriceRiskRewardPriceParameter. This method does not check that they belong to
        /// the same drawing. It also brings the money formatter and the dedicated
        /// calculation-values validator, which no other row here uses.
        /// </summary>
        public IParameterViewModel CreateRiskRewardCalculationValuesParameter(IMainThreadRiskRewardDrawing drawing, IRiskRewardSizeParameterViewModel sizeParameterViewModel, IRiskRewardPriceParameterViewModel priceParameterViewModel)
        {
            return new RiskRewardCalculationValuesParameterViewModel(
                drawing,
                _accountCalculatedInfoProvider,
                _tradingAccountInfoRepository,
                _depositAssetProvider,
                _moneyFormatter,
                _riskRewardCalculationValuesParameterViewModelValidator,
                _validationAdapterFactory,
                _riskRewardValueCalculationService,
                sizeParameterViewModel,
                priceParameterViewModel);
        }
    }
}
