/*
 * Computes the labels a risk/reward chart drawing shows, and snaps the drawing's lines to prices
 * where the volume is a valid tradable size. After construction, an asynchronous step on the main
 * thread subscribes to account, balance and deposit-asset changes and to an exchanger for the
 * chart symbol's quote asset. It caches balance, equity, deposit asset name and digits, exchange
 * rate, size kind, lot size and size constraints in fields. GetCalculatedParameters reads the A,
 * A1 and B points of the drawing and derives pip distances, money amounts, percentages, ratio and
 * volume, writing them into bubble sections held in fields. GetYCoordinatesWithValidSize,
 * GetIsSizeInvalid and FixPointsForValidSize use the same cached rate and constraints to find the
 * pixel rows where the volume is a whole number of size steps, to test a dragged line against
 * them, and to move A and B onto a valid size. Dispose detaches the handlers on the main thread
 * and releases the exchanger.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Account;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Async;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Geometry;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Instrumentation.Formatting;
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward
{
    /// <summary>
    /// Exported as one instance per application, so the cached account and symbol state and the
    /// bubble sections below are shared by every caller that resolves this service.
    /// </summary>
    [Export(InstanceKind.SingleInstancePerApplication, typeof (IRiskRewardCalculationParametersService))]
    public class RiskRewardCalculationParametersService : IRiskRewardCalculationParametersService,
                                                          IDisposable,
                                                          IDeferExchangerChangedListener
    {
        #region Fields

        /// <summary>
        /// Static logger, used here only to report a size constraint step of zero.
        /// </summary>
        private static readonly ILogger _logger =
            LoggerFactory.GetClassLogger(nameof (RiskRewardCalculationParametersService));

        private readonly IAccountCalculatedInfoProvider _accountCalculatedInfoProvider;
        private readonly IDepositAssetProvider _depositAssetProvider;
        private readonly IRiskRewardGetStepsForValidSizeService _getStepsForValidSizeService;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly IRiskRewardMovingValidationService _riskRewardMovingValidationService;
        private readonly ISetPixelCoordinatesForRiskRewardService _setPixelCoordinatesForRiskRewardService;
        private readonly IMoneyFormatter _moneyFormatter;
        private readonly IPipsCalculationService _pipsCalculationService;
        private readonly IPipsFormatService _pipsFormatService;
        /// <summary>
        /// Taken from the panel's chart context in the constructor. At initialization, its
        /// main-thread symbol supplies the quote asset, lot size and size constraints.
        /// </summary>
        private readonly IChartSymbolWrapper _symbolWrapper;
        
        /// <summary>
        /// Runs InitializeAsync once; the constructor starts it and Dispose disposes it.
        /// </summary>
        private readonly ISingularAsyncOperation _singularAsyncOperation;
        private readonly IDepositDeferExchangerWrapperFactory _traderDeferExchangerFactory;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
        private readonly IRiskRewardValueCalculationService _riskRewardValueCalculationService;
        private readonly IUISizeKindProvider _uiSizeKindProvider;

        /// <summary>
        /// Balance and equity are cached by RefreshCalculationParameters and passed to the value
        /// estimation service. Balance keeps its last value while the account repository is not
        /// ready.
        /// </summary>
        private decimal _currentBalance;
        private decimal _currentEquity;
        /// <summary>
        /// Exchanger for the symbol's quote asset. It stays null when there is no main-thread
        /// symbol at initialization, which Dispose checks for.
        /// </summary>
        private IDeferExchanger _deferExchanger;
        /// <summary>
        /// Digits used when formatting and solving money values. They are left unchanged while the
        /// deposit asset is not ready.
        /// </summary>
        private int _depositAssetDigits;
        /// <summary>
        /// Constraints for the active size kind. This is null until initialization finds a symbol,
        /// so readers use null-conditional access and fall back to a step of 1.
        /// </summary>
        private ISizeConstraints _sizeConstraints;
        /// <summary>
        /// In lot mode, volumes are divided by _lotSize for display and multiplied by it when
        /// stored; for the other size kinds the factor is 1.
        /// </summary>
        private UISizeKind _sizeKind;

        /// <summary>
        /// Each section is created once, and every GetCalculatedParameters call overwrites its Text
        /// and Image before passing it into the result. Only the two title sections carry fixed
        /// text, which is never changed.
        /// </summary>
        private readonly BubbleSection _ratioSection = new BubbleSection(string.Empty, ShapeInterIcons.Invalid, true);
        private readonly BubbleSection _rewardPercentageSection =
            new BubbleSection(string.Empty, ShapeInterIcons.Invalid, false);
        private readonly BubbleSection _rewardPipsSection = new BubbleSection(string.Empty, ShapeInterIcons.Invalid, true);
        private readonly BubbleSection _rewardTitleSection =
            new BubbleSection(MobileStrings.Reward, ShapeInterIcons.Invalid, true);
        private readonly BubbleSection _rewardValueSection =
            new BubbleSection(string.Empty, ShapeInterIcons.Invalid, false);
        private readonly BubbleSection _riskPercentageSection =
            new BubbleSection(string.Empty, ShapeInterIcons.Invalid, false);
        private readonly BubbleSection _riskPipsSection = new BubbleSection(string.Empty, ShapeInterIcons.Invalid, true);
        private readonly BubbleSection _riskTitleSection =
            new BubbleSection(MobileStrings.Risk, ShapeInterIcons.Invalid, true);
        private readonly BubbleSection _riskValueSection = new BubbleSection(string.Empty, ShapeInterIcons.Invalid, false);
        private readonly BubbleSection _sizeSection = new BubbleSection(string.Empty, ShapeInterIcons.Invalid, false);

        /// <summary>
        /// A rate of 1 and a lot size of 1 leave values unconverted until exchanger and symbol data
        /// arrive.
        /// </summary>
        private decimal _currentExchangeRate = 1;
        private string _depositAssetName = string.Empty;
        private decimal _lotSize = 1;
        private string _sizeMeasurement = string.Empty;

        #endregion

        /// <summary>
        /// The constructor only stores dependencies and starts the asynchronous initialization, so
        /// the cached fields hold their initial values until InitializeAsync has run on the main
        /// thread.
        /// </summary>
        public RiskRewardCalculationParametersService(IPanelContext panelContext, IPipsFormatService pipsFormatService,
                                                      IPipsCalculationService pipsCalculationService,
                                                      IMoneyFormatter moneyFormatter,
                                                      IDepositAssetProvider depositAssetProvider,
                                                      IMainThreadDispatcher mainThreadDispatcher,
                                                      IRiskRewardValueCalculationService riskRewardValueCalculationService,
                                                      ITradingAccountInfoRepository tradingAccountInfoRepository,
                                                      IDepositDeferExchangerWrapperFactory traderDeferExchangerFactory,
                                                      ISymbolDefaultSizeService symbolDefaultSizeService,
                                                      IAccountCalculatedInfoProvider accountCalculatedInfoProvider,
                                                      ISingularAsyncOperationFactory singularAsyncOperationFactory,
                                                      IUISizeKindProvider uiSizeKindProvider,
                                                      IRiskRewardMovingValidationService riskRewardMovingValidationService,
                                                      IRiskRewardGetStepsForValidSizeService getStepsForValidSizeService,
                                                      ISetPixelCoordinatesForRiskRewardService setPixelCoordinatesForRiskRewardService)
        {
            _pipsFormatService = pipsFormatService;
            // Only the symbol wrapper is kept from the panel context.
            _symbolWrapper = panelContext.ChartContext.SymbolWrapper;
            _pipsCalculationService = pipsCalculationService;
            _moneyFormatter = moneyFormatter;
            _depositAssetProvider = depositAssetProvider;
            _mainThreadDispatcher = mainThreadDispatcher;
            _riskRewardValueCalculationService = riskRewardValueCalculationService;
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            _traderDeferExchangerFactory = traderDeferExchangerFactory;
            _setPixelCoordinatesForRiskRewardService = setPixelCoordinatesForRiskRewardService;
            _accountCalculatedInfoProvider = accountCalculatedInfoProvider;
            _uiSizeKindProvider = uiSizeKindProvider;
            _riskRewardMovingValidationService = riskRewardMovingValidationService;
            _getStepsForValidSizeService = getStepsForValidSizeService;
            // The operation wraps InitializeAsync; starting it here begins initialization as soon
            // as the service is created.
            _singularAsyncOperation = singularAsyncOperationFactory.Create(nameof (RiskRewardCalculationParametersService),
                                                                           InitializeAsync);
            _singularAsyncOperation.Start();
        }

        /// <summary>
        /// Registered as the exchanger's listener with compressed events, and also called once
        /// directly during initialization.
        /// </summary>
        public void OnDeferExchangerChanged(IDeferExchanger deferExchanger)
        {
            // When the exchanger cannot convert yet, the previous rate is kept. That rate is 1
            // until a first successful conversion.
            if (!deferExchanger.CanExchange)
            {
                return;
            }

            // Exchanging one unit yields the rate itself, which later calls pass to every profit
            // calculation.
            _currentExchangeRate = deferExchanger.Exchange(1);
        }

        /// <summary>
        /// Builds every bubble text from the current pixel positions of A, A1 and B plus the order
        /// settings. modeSizeCalculation decides where the volume comes from: solved from the money
        /// target, taken from the settings, or kept from the rendering model. The returned pip
        /// distances and volume are unsigned.
        /// </summary>
        public RiskRewardCalculatedParameters GetCalculatedParameters(IRiskRewardRenderingModel renderingModel,
                                                                      IRiskRewardOrderSettings orderSettings,
                                                                      IUIThreadTransformationsProvider
                                                                          uiThreadTransformationsProvider,
                                                                      IThreadSafeChartSymbol symbol,
                                                                      ModeSizeCalculation modeSizeCalculation)
        {
            // Pixel coordinates are turned into chart points first, so all later figures follow
            // the current screen mapping.
            IPoint aDot = uiThreadTransformationsProvider.GetPoint(renderingModel.ADotShape.PixelCoordinates);
            IPoint a1Dot = uiThreadTransformationsProvider.GetPoint(renderingModel.A1DotShape.PixelCoordinates);
            IPoint bDot = uiThreadTransformationsProvider.GetPoint(renderingModel.BDotShape.PixelCoordinates);

            // Both distances are measured from the middle point A1; a missing price becomes 0
            // through GetValueOrDefault.
            decimal diffAToA1 = _pipsCalculationService.CalculateAbsoluteDistanceInPips(aDot.Price.ToNullableDecimal().GetValueOrDefault(),
                                                                                        a1Dot.Price.ToNullableDecimal().GetValueOrDefault(),
                                                                                        symbol.DigitsInfo.PipSize);
            decimal diffBToA1 = _pipsCalculationService.CalculateAbsoluteDistanceInPips(bDot.Price.ToNullableDecimal().GetValueOrDefault(),
                                                                                        a1Dot.Price.ToNullableDecimal().GetValueOrDefault(),
                                                                                        symbol.DigitsInfo.PipSize);
            // For a buy, A is the reward side and B the risk side; for a sell they swap. For
            // example, a buy with A 30 pips and B 10 pips from A1 gives a reward of 30 and a risk
            // of 10.
            decimal reward = orderSettings.OrderDirection == TradeSide.Buy
                                         ? diffAToA1
                                         : diffBToA1;
            decimal rewardPips = Math.Abs(reward);
            _rewardPipsSection.Text = _pipsFormatService.FormatPipsWithTitle(symbol.DigitsInfo, rewardPips);

            decimal risk = orderSettings.OrderDirection == TradeSide.Buy
                                         ? diffBToA1
                                         : diffAToA1;
            decimal riskPips = Math.Abs(risk);
            // The risk distance is passed negated so its bubble shows a negative value, while the
            // returned riskPips stays positive.
            _riskPipsSection.Text = _pipsFormatService.FormatPipsWithTitle(symbol.DigitsInfo, -riskPips);

            // The money target comes from the estimation service using the cached balance and
            // equity. When the service returns null, the raw ProfitValue from the settings is
            // used.
            decimal riskRewardValue =
                _riskRewardValueCalculationService.GetEstimatedValue(_currentBalance, _currentEquity,
                                                                     orderSettings.ProfitType,
                                                                     orderSettings.ProfitValue) ??
                orderSettings.ProfitValue;

            // These hold absolute prices, not differences. The reward price is A for buys and B
            // for sells; the risk price is B for buys and A for sells. The distance to A1 is taken
            // later.
            decimal rewardPriceDifference = (orderSettings.OrderDirection == TradeSide.Sell
                                                 ? bDot.Price.ToNullableDecimal()
                                                 : aDot.Price.ToNullableDecimal()).GetValueOrDefault();

            decimal riskPriceDifference = (orderSettings.OrderDirection == TradeSide.Buy
                                               ? bDot.Price.ToNullableDecimal()
                                               : aDot.Price.ToNullableDecimal()).GetValueOrDefault();

            decimal exchangeRate = _currentExchangeRate;
            // Factor that turns a volume into the shown size: the lot size when sizes are shown in
            // lots, else 1.
            decimal sizeUI = _sizeKind == UISizeKind.Lot ? _lotSize : 1;
            decimal? a1DotPrice = a1Dot.Price.ToNullableDecimal();

            decimal priceDifference;
            // Picks the source of the volume; the variable priceDifference holds that volume in
            // every branch.
            switch (modeSizeCalculation)
            {
                case ModeSizeCalculation.CalculateSize:
                {
                    // Outside size mode, the volume is solved back from the money target and the
                    // distance between A1 and the mode's line (the risk line in risk mode, the
                    // reward line otherwise). A null A1 price makes that distance 0. In size mode
                    // the settings' size is used as is.
                    decimal size = orderSettings.CalculationMode != RiskRewardCalculationMode.SizeMode
                                       ? ProfitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference(
                                                                      ((orderSettings.CalculationMode ==
                                                                        RiskRewardCalculationMode.RiskMode
                                                                            ? riskPriceDifference
                                                                            : rewardPriceDifference) -
                                                                       a1DotPrice).GetValueOrDefault(),
                                                                      riskRewardValue,
                                                                      exchangeRate, _depositAssetDigits, true)
                                       : orderSettings.Size;

                    priceDifference = size;
                    break;
                }
                case ModeSizeCalculation.GetSizeFromDrawing:
                {
                    // Uses the size stored in the order settings, without solving from the money
                    // target.
                    priceDifference = orderSettings.Size;
                    break;
                }
                case ModeSizeCalculation.DoNothing:
                {
                    // Keeps the size already on the rendering model, such as the one
                    // FixPointsForValidSize stores.
                    priceDifference = renderingModel.Size;
                    break;
                }
                default:
                {
                    // Any other mode value is rejected.
                    throw new ArgumentOutOfRangeException();
                }
            }

            // The sign is dropped, so a line on either side of A1 gives the same positive volume.
            decimal volume = priceDifference;
            volume = Math.Abs(volume);

            // Size object built from the volume and lot size for the two profit calculations
            // below.
            Size size2 = Size.FromVolume(volume, _lotSize);

            // In risk mode the risk amount is the money target itself. In the other modes it is
            // computed from the risk line price, A1, the size and the cached exchange rate.
            decimal riskInDepositAsset = orderSettings.CalculationMode != RiskRewardCalculationMode.RiskMode
                                         ? ProfitCalculationService.CalculateGrossProfitInDepositAsset(
                                                                        orderSettings.OrderDirection,
                                                                        riskPriceDifference,
                                                                        a1DotPrice.GetValueOrDefault(),
                                                                        size2,
                                                                        exchangeRate,
                                                                        _depositAssetDigits,
                                                                        symbol.DigitsInfo.PipPosition)
                                         : riskRewardValue;
            // Forced negative so the risk bubble always shows a loss, whatever sign the
            // calculation produced.
            riskInDepositAsset = -Math.Abs(riskInDepositAsset);

            _riskValueSection.Text = _moneyFormatter.FormatWithPrecisionRoundUpAndPrefixAsText(riskInDepositAsset,
                                                                                               _depositAssetName,
                                                                                               _depositAssetDigits);

            // The ratio icon marks the risk money bubble only when that value is the entered
            // input, that is, risk mode with a USD target.
            _riskValueSection.Image = orderSettings is
                                      {
                                          CalculationMode: RiskRewardCalculationMode.RiskMode,
                                          ProfitType: RiskRewardProfitType.USD
                                      }
                                          ? ShapeInterIcons.RatioIcon
                                          : ShapeInterIcons.Invalid;

            // Percentages are taken of equity for the Equity type and of balance for the other
            // types.
            decimal currentBalanceOrEquity = orderSettings.ProfitType == RiskRewardProfitType.Equity
                                                 ? _currentEquity
                                                 : _currentBalance;

            // A USD target gets 100, whose text is left empty below. In risk mode the entered
            // ProfitValue is used. Otherwise it is the risk amount over the base, rounded to 2
            // places, or 0 when the base is 0. For example, a risk of -50 on a balance of 1000
            // gives -5.00.
            decimal riskPercentage = orderSettings.ProfitType == RiskRewardProfitType.USD
                                         ? 100
                                         : orderSettings.CalculationMode == RiskRewardCalculationMode.RiskMode
                                             ? orderSettings.ProfitValue
                                             : currentBalanceOrEquity == 0
                                                 ? 0
                                                 : Math.Round(riskInDepositAsset * 100 / currentBalanceOrEquity, 2);
            // The sign is normalized to negative, like the risk amount.
            riskPercentage = -Math.Abs(riskPercentage);

            // The localized equity or balance string receives the number first; this template then
            // appends a percent sign.
            string template = "{0}%";

            // USD targets show no percentage, and any profit type other than the three handled
            // throws.
            _riskPercentageSection.Text = orderSettings.ProfitType switch
                                          {
                                              RiskRewardProfitType.USD => string.Empty,
                                              RiskRewardProfitType.Equity => string.Format(template,
                                                  string.Format(MobileStrings.EquityShortColon_0, riskPercentage)),
                                              RiskRewardProfitType.Balance => string.Format(template,
                                                  string.Format(MobileStrings.BalanceShortColon_0, riskPercentage)),
                                              _ => throw new ArgumentOutOfRangeException()
                                          };

            // The ratio icon marks the percentage bubble when risk mode uses a percentage target
            // rather than USD.
            _riskPercentageSection.Image = orderSettings is
                                           {
                                               CalculationMode: RiskRewardCalculationMode.RiskMode,
                                               ProfitType: not RiskRewardProfitType.USD
                                           }
                                               ? ShapeInterIcons.RatioIcon
                                               : ShapeInterIcons.Invalid;

            // Mirrors the risk amount: in reward mode the money target is used, otherwise the
            // amount is computed from the reward line price. The result is then made non-negative.
            decimal rewardInDepositAsset = orderSettings.CalculationMode != RiskRewardCalculationMode.RewardMode
                                           ? ProfitCalculationService.CalculateGrossProfitInDepositAsset(
                                                                          orderSettings.OrderDirection,
                                                                          rewardPriceDifference,
                                                                          a1DotPrice.GetValueOrDefault(),
                                                                          size2,
                                                                          exchangeRate,
                                                                          _depositAssetDigits,
                                                                          symbol.DigitsInfo.PipPosition)
                                           : riskRewardValue;
            rewardInDepositAsset = Math.Abs(rewardInDepositAsset);

            _rewardValueSection.Text = _moneyFormatter.FormatWithPrecisionRoundUpAndPrefixAsText(rewardInDepositAsset,
                                                                                                 _depositAssetName,
                                                                                                 _depositAssetDigits);

            // As for risk, the icon marks the reward money bubble when it holds the USD input in
            // reward mode.
            _rewardValueSection.Image = orderSettings is
                                        {
                                            CalculationMode: RiskRewardCalculationMode.RewardMode,
                                            ProfitType: RiskRewardProfitType.USD
                                        }
                                            ? ShapeInterIcons.RatioIcon
                                            : ShapeInterIcons.Invalid;

            // Same rules as the risk percentage, using the reward amount and reward mode. This
            // value's sign is not normalized.
            decimal rewardPercentage = orderSettings.ProfitType == RiskRewardProfitType.USD
                                           ? 100
                                           : orderSettings.CalculationMode == RiskRewardCalculationMode.RewardMode
                                               ? orderSettings.ProfitValue
                                               : currentBalanceOrEquity == 0
                                                   ? 0
                                                   : Math.Round(rewardInDepositAsset * 100 /
                                                                currentBalanceOrEquity, 2);

            _rewardPercentageSection.Text = orderSettings.ProfitType switch
                                            {
                                                RiskRewardProfitType.USD => string.Empty,
                                                RiskRewardProfitType.Equity => string.Format(template,
                                                    string.Format(MobileStrings.EquityShortColon_0, rewardPercentage)),
                                                RiskRewardProfitType.Balance => string.Format(template,
                                                    string.Format(MobileStrings.BalanceShortColon_0, rewardPercentage)),
                                                _ => throw new ArgumentOutOfRangeException()
                                            };

            // The icon marks the reward percentage when it is the input, in reward mode with a
            // non-USD target.
            _rewardPercentageSection.Image = orderSettings is
                                             {
                                                 CalculationMode: RiskRewardCalculationMode.RewardMode,
                                                 ProfitType: not RiskRewardProfitType.USD
                                             }
                                                 ? ShapeInterIcons.RatioIcon
                                                 : ShapeInterIcons.Invalid;

            // The ratio is reward pips over risk pips, taken as an absolute value and rounded to
            // two places. A zero risk divides by 1, so the ratio equals the reward pips. For
            // example, 30 and 10 give "3.00".
            _ratioSection.Text = MobileStrings.RatioColon_0
                                              .Format(Math.Round(Math.Abs(reward / (risk == 0 ? 1 : risk)), 2).ToString("F2"));
            // The ratio bubble shows an icon for the order's direction and type.
            _ratioSection.Image = GetBubbleIcon(orderSettings);


            // Converts the volume to shown size units. For example, a volume of 200000 with a lot
            // size of 100000 in lot mode shows 2.
            decimal calculatedVolume = volume / sizeUI;

            _sizeSection.Text = SizeFormatHelper.GetShortVolume(calculatedVolume, _sizeMeasurement);
            // The size bubble carries the ratio icon when size mode makes the size the input.
            _sizeSection.Image = orderSettings is {CalculationMode: RiskRewardCalculationMode.SizeMode}
                                     ? ShapeInterIcons.RatioIcon
                                     : ShapeInterIcons.Invalid;

            // Sections are passed in a fixed order, followed by the unsigned pip distances and the
            // volume.
            return new RiskRewardCalculatedParameters(_ratioSection,
                                                      _sizeSection,
                                                      _rewardPercentageSection,
                                                      _rewardPipsSection,
                                                      _rewardTitleSection,
                                                      _rewardValueSection,
                                                      _riskPercentageSection,
                                                      _riskPipsSection,
                                                      _riskTitleSection,
                                                      _riskValueSection,
                                                      riskPips,
                                                      rewardPips,
                                                      volume);
        }

        /// <summary>
        /// Reports whether the dragged line sits off both valid rows stored in
        /// ValidSizeYCoordinates. A move that the validation service says does not affect size
        /// never counts as invalid.
        /// </summary>
        public bool GetIsSizeInvalid(IRiskRewardRenderingModel renderingModel, IShape shape,
                                     IRiskRewardOrderSettings orderSettings)
        {
            if (_riskRewardMovingValidationService.IsNotAffectToSize(renderingModel, shape, orderSettings))
            {
                return false;
            }

            // The moving line type selects the dot to check: A for the top line, B for the bottom
            // and A1 for the middle. The dot's Y is compared by exact equality with CurrentY and
            // NextY, and any other line type throws.
            return renderingModel.InvalidSizeMovingLineType switch
                   {
                       RiskRewardMovingLineType.TopLineMoving =>
                           renderingModel.ADotShape.PixelCoordinates.Y !=
                           renderingModel.ValidSizeYCoordinates.CurrentY &&
                           renderingModel.ADotShape.PixelCoordinates.Y !=
                           renderingModel.ValidSizeYCoordinates.NextY,
                       RiskRewardMovingLineType.BottomLineMoving =>
                           renderingModel.BDotShape.PixelCoordinates.Y !=
                           renderingModel.ValidSizeYCoordinates.CurrentY &&
                           renderingModel.BDotShape.PixelCoordinates.Y !=
                           renderingModel.ValidSizeYCoordinates.NextY,
                       RiskRewardMovingLineType.MiddleLineMoving =>
                           renderingModel.A1DotShape.PixelCoordinates.Y !=
                           renderingModel.ValidSizeYCoordinates.CurrentY &&
                           renderingModel.A1DotShape.PixelCoordinates.Y !=
                           renderingModel.ValidSizeYCoordinates.NextY,
                       _ => throw new ArgumentOutOfRangeException()
                   };
        }

        /// <summary>
        /// Finds two pixel rows for the moving line at neighbouring whole step counts, plus the
        /// sizes at those rows, for the current money target. When the move does not affect size,
        /// the stored rows are returned unchanged.
        /// </summary>
        public RiskRewardValidSizeYCoordinates GetYCoordinatesWithValidSize(IRiskRewardRenderingModel renderingModel,
                                                                            IRiskRewardOrderSettings orderSettings,
                                                                            IShape shape,
                                                                            IUIThreadTransformationsProvider
                                                                                uiThreadTransformationsProvider)
        {
            // One step, subtracted from the maximum step count when the size line sits on A1.
            const int step = 1;
            if (_riskRewardMovingValidationService.IsNotAffectToSize(renderingModel, shape, orderSettings))
            {
                return renderingModel.ValidSizeYCoordinates;
            }

            IUIThreadTransformationsProvider uiThread = uiThreadTransformationsProvider;

            // Prices are read from the Y pixels only; X is not used.
            double aDot = uiThread.GetPriceByPixel(renderingModel.ADotShape.PixelCoordinates.Y);
            double a1Dot = uiThread.GetPriceByPixel(renderingModel.A1DotShape.PixelCoordinates.Y);
            double b1Dot = uiThread.GetPriceByPixel(renderingModel.BDotShape.PixelCoordinates.Y);

            decimal riskRewardValue =
                _riskRewardValueCalculationService.GetEstimatedValue(_currentBalance, _currentEquity,
                                                                     orderSettings.ProfitType,
                                                                     orderSettings.ProfitValue) ??
                orderSettings.ProfitValue;
            // Only the magnitude of the money target is used here.
            riskRewardValue = Math.Abs(riskRewardValue);

            // Same line choice as in GetCalculatedParameters: the risk line is B for buys and A
            // for sells, and the reward line is the other one.
            decimal riskPriceDifference = orderSettings.OrderDirection == TradeSide.Buy
                                          ? b1Dot.ToDecimal()
                                          : aDot.ToDecimal();

            decimal rewardPriceDifference = orderSettings.OrderDirection == TradeSide.Sell
                                            ? b1Dot.ToDecimal()
                                            : aDot.ToDecimal();

            // Distance from A1 to the line that defines the size: the risk line in risk mode, the
            // reward line in every other mode.
            decimal priceDifferenceBetweenDotAAndMiddleLine = (orderSettings.CalculationMode ==
                                                               RiskRewardCalculationMode.RiskMode
                                                                   ? riskPriceDifference
                                                                   : rewardPriceDifference) -
                                                              a1Dot.ToDecimal();

            // A zero step would divide by zero below, so it is logged and replaced by 1. Null
            // constraints also give a step of 1.
            if (_sizeConstraints?.Step == 0)
            {
                _logger.DevError("_sizeConstraints?.Step == 0");
            }

            decimal step1 = _sizeConstraints?.Step ?? 1;
            step1 = step1 == 0 ? 1 : step1;

            decimal exchangerRate = _currentExchangeRate;
            decimal sizeUI = _sizeKind == UISizeKind.Lot ? _lotSize : 1;

            decimal size;
            // The size is counted in steps: the volume over the step times the size factor. For
            // example, a volume of 250000 with a lot size of 100000 and a step of 0.01 gives 250
            // steps.
            if (priceDifferenceBetweenDotAAndMiddleLine != 0)
            {
                size = Math.Abs(ProfitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference(
                                                             priceDifferenceBetweenDotAAndMiddleLine, riskRewardValue,
                                                             exchangerRate, _depositAssetDigits, true)) /
                       (step1 * sizeUI);
            }
            else
            {
                // With the line on A1 no volume can be solved, so the maximum step count minus one
                // is used. Without constraints this is 0.
                size = (_sizeConstraints?.Max / step1 - step).GetValueOrDefault();
            }

            // Truncation toward zero gives the lower whole step count; that count and the next one
            // define the two rows.
            decimal sizeFloor = Math.Truncate(size);

            // Passed on to the step price calculation. It is true for a buy in reward mode or a
            // sell in risk mode.
            bool isSimpleProportion = orderSettings.OrderDirection == TradeSide.Buy
                                          ? orderSettings.CalculationMode == RiskRewardCalculationMode.RewardMode
                                          : orderSettings.CalculationMode == RiskRewardCalculationMode.RiskMode;

            // Price distances for the minimum and maximum allowed sizes, used as bounds for the
            // step prices. Here the false flag passes a volume and receives a price difference,
            // the reverse of the calls with true. Null constraints give a volume of 0.
            decimal priceDifferenceMinValid =
                ProfitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference(
                                             _sizeConstraints?.Min * sizeUI ?? 0,
                                             riskRewardValue, exchangerRate, -1,
                                             false);
            decimal priceDifferenceMaxValid =
                ProfitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference(
                                             _sizeConstraints?.Max * sizeUI ?? 0,
                                             riskRewardValue, exchangerRate, -1,
                                             false);

            // Price distance for the lower step count, turned into a price for the moving line and
            // then into a pixel row.
            decimal priceDifferenceStep =
                _getStepsForValidSizeService.GetPriceDifferenceForStep(sizeFloor, priceDifferenceMinValid,
                                                                       priceDifferenceMaxValid, riskRewardValue, step1,
                                                                       exchangerRate, sizeUI, _sizeConstraints);

            double firstValidYCoordinate =
                uiThreadTransformationsProvider.GetPixelByPrice(
                    _getStepsForValidSizeService.GetPriceForStep(renderingModel.InvalidSizeMovingLineType,
                                                                 isSimpleProportion, aDot, a1Dot, b1Dot,
                                                                 priceDifferenceStep));
            // The same for the next step count, so the two rows bracket the current position.
            decimal priceDifferenceStepNext =
                _getStepsForValidSizeService.GetPriceDifferenceForStep(sizeFloor + 1, priceDifferenceMinValid,
                                                                       priceDifferenceMaxValid, riskRewardValue, step1,
                                                                       exchangerRate, sizeUI, _sizeConstraints);
            double secondValidYCoordinate =
                uiThreadTransformationsProvider.GetPixelByPrice(
                    _getStepsForValidSizeService.GetPriceForStep(renderingModel.InvalidSizeMovingLineType,
                                                                 isSimpleProportion, aDot, a1Dot, b1Dot,
                                                                 priceDifferenceStepNext));

            // Sizes at both rows are the step count times the step, passed through GetValidSize.
            // For example, 250 steps of 0.01 give 2.50, returned as 250000 with a lot size of
            // 100000 when GetValidSize leaves it unchanged.
            decimal firstValidSize = _getStepsForValidSizeService.GetValidSize(sizeFloor * step1, _sizeConstraints);
            decimal secondValidSize = _getStepsForValidSizeService.GetValidSize((sizeFloor + 1) * step1, _sizeConstraints);

            // Sizes are returned in volume units, multiplied back by the size factor.
            return new RiskRewardValidSizeYCoordinates(firstValidYCoordinate, secondValidYCoordinate,
                                                       firstValidSize * sizeUI,
                                                       secondValidSize * sizeUI);
        }

        /// <summary>
        /// Moves A and B so the drawing's volume becomes a valid size, rounded up to the next whole
        /// step, and stores that size on the rendering model.
        /// </summary>
        public void FixPointsForValidSize(IRiskRewardOrderSettings orderSettings,
                                          IRiskRewardRenderingModel renderingModel,
                                          IUIThreadTransformationsProvider uiThreadTransformationsProvider)
        {
            // A zero step is logged and replaced by 1, as in GetYCoordinatesWithValidSize.
            if (_sizeConstraints?.Step == 0)
            {
                _logger.DevError("_sizeConstraints?.Step == 0");
            }

            decimal step = _sizeConstraints?.Step ?? 1;
            step = step == 0 ? 1 : step;

            IUIThreadTransformationsProvider uiThread = uiThreadTransformationsProvider;
            double aPrice = uiThread.GetPriceByPixel(renderingModel.ADotShape.PixelCoordinates.Y);
            double aDotPrice = uiThread.GetPriceByPixel(renderingModel.A1DotShape.PixelCoordinates.Y);
            double bPrice = uiThread.GetPriceByPixel(renderingModel.BDotShape.PixelCoordinates.Y);

            decimal riskRewardValue =
                _riskRewardValueCalculationService.GetEstimatedValue(_currentBalance, _currentEquity,
                                                                     orderSettings.ProfitType,
                                                                     orderSettings.ProfitValue) ??
                orderSettings.ProfitValue;

            // Same line choice as elsewhere: the risk line in risk mode, the reward line
            // otherwise, selected by direction, minus the A1 price.
            double priceDifference = (orderSettings.CalculationMode == RiskRewardCalculationMode.RiskMode
                                          ? orderSettings.OrderDirection == TradeSide.Buy
                                              ? bPrice
                                              : aPrice
                                          : orderSettings.OrderDirection == TradeSide.Buy
                                              ? aPrice
                                              : bPrice) - aDotPrice;

            decimal exchangerRate = _currentExchangeRate;
            // With the true flag, solves the volume that makes this distance worth the money
            // target.
            decimal size =
                ProfitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference(priceDifference.ToDecimal(),
                                                                                     riskRewardValue, exchangerRate,
                                                                                     _depositAssetDigits, true);

            decimal sizeUI = _sizeKind == UISizeKind.Lot ? _lotSize : 1;

            // Rounds the shown size up to whole steps. For example, 123456 with a lot size of
            // 100000 and a step of 0.01 gives 123.456 steps, rounded up to 124, which is 1.24
            // lots.
            decimal objectValue = Math.Ceiling(Math.Abs(size / sizeUI) / step);
            // GetValidSize adjusts the stepped size against the constraints; the result is in
            // shown units.
            decimal validSize = _getStepsForValidSizeService.GetValidSize(objectValue * step, _sizeConstraints);

            // Converts the valid size back into a price distance for the same money target,
            // reversing the solve above.
            double priceDifferenceValid =
                (ProfitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference(validSize * sizeUI,
                                                                                      riskRewardValue, exchangerRate,
                                                                                      _depositAssetDigits, false))
               .ToDouble();

            // A and B are both placed at this same distance from A1, A above it in price and B
            // below it; their X positions are kept.
            var newAPoint = new PixelCoordinates(renderingModel.ADotShape.PixelCoordinates.X,
                                                 uiThreadTransformationsProvider.GetPixelByPrice(aDotPrice +
                                                     Math.Abs(priceDifferenceValid)));
            var newBPoint = new PixelCoordinates(renderingModel.BDotShape.PixelCoordinates.X,
                                                 uiThreadTransformationsProvider.GetPixelByPrice(aDotPrice -
                                                     Math.Abs(priceDifferenceValid)));

            // A1 and C1 keep their pixel coordinates; only A and B change.
            _setPixelCoordinatesForRiskRewardService.SetPixelCoordinates(renderingModel, newAPoint,
                                                                         renderingModel.A1DotShape.PixelCoordinates,
                                                                         newBPoint,
                                                                         renderingModel.C1DotShape.PixelCoordinates);

            // The size is stored in volume units, which GetCalculatedParameters reads back in
            // DoNothing mode, and the model is marked ready for rendering.
            renderingModel.Size = validSize * sizeUI;
            renderingModel.IsReadyForRendering = true;
        }

        /// <summary>
        /// Sets the minimum distance from the middle line to one pip, expressed in pixels.
        /// </summary>
        public void SetMinValidStepInPixels(IRiskRewardRenderingModel riskRewardRenderingModel,
                                            IUIThreadTransformationsProvider uiThreadTransformationsProvider,
                                            IThreadSafeChartSymbol symbol)
        {
            // This holds a price distance, the price of one pip; the next line converts it to
            // pixels on the current scale.
            double minPixels = _pipsCalculationService.CalculatePriceFromPips(1, symbol.DigitsInfo.PipSize).ToDouble();
            double minPixelsProperty = uiThreadTransformationsProvider.GetPixelDistanceFromPriceDistance(minPixels);
            riskRewardRenderingModel.MinStepFromMiddleLine = minPixelsProperty;
        }

        #region Initialize

        /// <summary>
        /// Runs once through the singular operation, and all its work is dispatched to the main
        /// thread, where MainThreadSymbol is read.
        /// </summary>
        private async Task InitializeAsync(IPublicCancellationToken cancellationToken)
        {
            await _mainThreadDispatcher.ExecuteAsync(() =>
                                                     {
                                                         // A change in account figures, account info, account
                                                         // readiness or deposit asset readiness refreshes the
                                                         // cached values. Dispose removes the same four
                                                         // handlers.
                                                         _accountCalculatedInfoProvider.Updated +=
                                                             RefreshCalculationParameters;
                                                         _tradingAccountInfoRepository.TradingAccountInfo.Updated
                                                             += RefreshCalculationParameters;
                                                         _tradingAccountInfoRepository.IsReadyChanged
                                                             += RefreshCalculationParameters;
                                                         _depositAssetProvider.IsReadyChanged +=
                                                             RefreshCalculationParameters;

                                                         // Without a symbol, the exchanger, size kind,
                                                         // measurement, lot size and constraints keep their
                                                         // initial values.
                                                         if (_symbolWrapper.MainThreadSymbol != null)
                                                         {
                                                             // The exchanger is built for the symbol's quote
                                                             // asset, and this service is registered as its
                                                             // listener.
                                                             _deferExchanger =
                                                                 _traderDeferExchangerFactory
                                                                    .CreateExchangerForFromAsset(_symbolWrapper
                                                                         .MainThreadSymbol.QuoteAsset);
                                                             _deferExchanger.ChangedEvent.AddListener(this,
                                                                 compressEvents: true);
                                                             // Called directly so the rate is set without waiting
                                                             // for the first change event.
                                                             OnDeferExchangerChanged(_deferExchanger);

                                                             _sizeKind =
                                                                 _uiSizeKindProvider.GetSizeKind(_symbolWrapper
                                                                     .MainThreadSymbol);
                                                             // The unit label is the localized lots text in lot
                                                             // mode, otherwise the symbol's own measurement
                                                             // units.
                                                             _sizeMeasurement = _sizeKind == UISizeKind.Lot
                                                                                    ? MobileStrings.LotsAsObjective
                                                                                    : _symbolWrapper.MainThreadSymbol
                                                                                        .MeasurementUnits;
                                                             _lotSize = _symbolWrapper.MainThreadSymbol.LotSize;
                                                             // Constraint set per size kind: units, lots, or
                                                             // stake constraints for both Money and Pip. Any
                                                             // other kind throws.
                                                             _sizeConstraints = _sizeKind switch
                                                                 {
                                                                     UISizeKind.Unit => _symbolWrapper.MainThreadSymbol
                                                                                        .UnitsConstraints,
                                                                     UISizeKind.Lot => _symbolWrapper
                                                                                     .MainThreadSymbol
                                                                                     .LotsConstraints,
                                                                     UISizeKind.Money => _symbolWrapper
                                                                                     .MainThreadSymbol
                                                                                     .StakeConstraints,
                                                                     UISizeKind.Pip => _symbolWrapper.MainThreadSymbol
                                                                                       .StakeConstraints,
                                                                     _ => throw new ArgumentOutOfRangeException()
                                                                 };

                                                             // Only logged here; later calls replace a zero step
                                                             // with 1.
                                                             if (_sizeConstraints.Step == 0)
                                                             {
                                                                 _logger.DevError(
                                                                     $"Step is 0 in _sizeConstraints. UISizeKind: {_sizeKind}, " +
                                                                     $"Symbol: {_symbolWrapper.MainThreadSymbol.Name}" +
                                                                     $"UnitsConstraints.Step: {_symbolWrapper.MainThreadSymbol.UnitsConstraints.Step}, " +
                                                                     $"LotsConstraints.Step: {_symbolWrapper.MainThreadSymbol.LotsConstraints.Step}, " +
                                                                     $"StakeConstraints.Step: {_symbolWrapper.MainThreadSymbol.StakeConstraints.Step}.");
                                                             }
                                                         }

                                                         // One initial refresh, so the cached values exist
                                                         // before any event fires.
                                                         RefreshCalculationParameters();
                                                     }, nameof (RiskRewardCalculationParametersService) +
                                                     ".Initialize");
        }

        #endregion

        /// <summary>
        /// Picks the order icon from direction and order type. Any direction other than Buy uses
        /// the sell icons, and an unknown order type throws.
        /// </summary>
        private ShapeInterIcons GetBubbleIcon(IRiskRewardOrderSettings drawing)
        {
            return drawing.OrderDirection == TradeSide.Buy
                       ? drawing.OrderType switch
                         {
                             RiskRewardOrderType.Market => ShapeInterIcons.BuyMarketIcon,
                             RiskRewardOrderType.Limit => ShapeInterIcons.BuyLimitIcon,
                             RiskRewardOrderType.Stop => ShapeInterIcons.BuyStopIcon,
                             RiskRewardOrderType.StopLimit => ShapeInterIcons.BuyStopLimitIcon,
                             _ => throw new ArgumentOutOfRangeException()
                         }
                       : drawing.OrderType switch
                         {
                             RiskRewardOrderType.Market => ShapeInterIcons.SellMarketIcon,
                             RiskRewardOrderType.Limit => ShapeInterIcons.SellLimitIcon,
                             RiskRewardOrderType.Stop => ShapeInterIcons.SellStopIcon,
                             RiskRewardOrderType.StopLimit => ShapeInterIcons.SellStopLimitIcon,
                             _ => throw new ArgumentOutOfRangeException()
                         };
        }

        /// <summary>
        /// Handler for all four subscribed events; copies current values into the fields the
        /// calculations read.
        /// </summary>
        private void RefreshCalculationParameters()
        {
            // When the deposit asset is not ready, the name is cleared but the last digits are
            // kept.
            if (_depositAssetProvider.IsReady)
            {
                _depositAssetName = _depositAssetProvider.DepositAsset.DisplayName;
                _depositAssetDigits = _depositAssetProvider.DepositAsset.Info.Digits;
            }
            else
            {
                _depositAssetName = string.Empty;
            }

            // Equity is always read. Balance is read only when the account repository is ready;
            // otherwise the last balance stays.
            _currentEquity = _accountCalculatedInfoProvider.Equity;

            if (_tradingAccountInfoRepository.IsReady)
            {
                _currentBalance = _tradingAccountInfoRepository.TradingAccountInfo.Balance;
            }
        }

        #region IDisposable

        /// <summary>
        /// Mirrors InitializeAsync: handlers are removed on the main thread, then the exchanger
        /// listener is removed and the exchanger disposed if one was created.
        /// </summary>
        public void Dispose()
        {
            _mainThreadDispatcher.ExecuteAsync(() =>
                                               {
                                                   _accountCalculatedInfoProvider.Updated -=
                                                       RefreshCalculationParameters;
                                                   _tradingAccountInfoRepository.TradingAccountInfo.Updated
                                                       -= RefreshCalculationParameters;
                                                   _tradingAccountInfoRepository.IsReadyChanged -=
                                                       RefreshCalculationParameters;
                                                   _depositAssetProvider.IsReadyChanged -=
                                                       RefreshCalculationParameters;

                                                   // Returns once the event handlers are removed when
                                                   // no exchanger was created, as happens without a
                                                   // symbol.
                                                   if (_deferExchanger == null)
                                                   {
                                                       return;
                                                   }

                                                   _deferExchanger.ChangedEvent.RemoveListener(this);
                                                   _deferExchanger.Dispose();
                                               }, nameof (RiskRewardCalculationParametersService) + ".Initialize");
            // The dispatched work is not awaited, so the operation is disposed without waiting for
            // it.
            _singularAsyncOperation.Dispose();
        }

        #endregion
    }
}
