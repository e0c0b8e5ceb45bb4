/*
 * Declares the service behind a risk/reward drawing's figures and size limits.
 * GetCalculatedParameters combines the rendering model, order settings, chart transformations,
 * symbol and size mode into bubble sections and pip figures. The remaining methods take the same
 * model and settings to work out or correct point positions against a valid size. The interface is
 * IDisposable, so its owner must dispose it, and OnDeferExchangerChanged lets the owner hand in a
 * new exchanger.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Account;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Async;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Geometry;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Symbol;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.Domain.Symbols.Exchangers.Defer;
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward
{
    public interface IRiskRewardCalculationParametersService : IDisposable
    {
        void OnDeferExchangerChanged(IDeferExchanger deferExchanger);

        /// <summary>
        /// Depends on the symbol and the size mode as well as on the geometry, so the result has to
        /// be fetched again when either of them changes.
        /// </summary>
        RiskRewardCalculatedParameters GetCalculatedParameters(IRiskRewardRenderingModel renderingModel, IRiskRewardOrderSettings orderSettings,
            IUIThreadTransformationsProvider uiThreadTransformationsProvider, IThreadSafeChartSymbol symbol, ModeSizeCalculation modeSizeCalculation);

        /// <summary>
        /// Also takes the particular shape being handled, so the answer can differ depending on
        /// which part of the drawing is involved.
        /// </summary>
        RiskRewardValidSizeYCoordinates GetYCoordinatesWithValidSize(IRiskRewardRenderingModel renderingModel, IRiskRewardOrderSettings orderSettings,
            IShape shape, IUIThreadTransformationsProvider uiThreadTransformationsProvider);

        /// <summary>
        /// Returns nothing, so any correction lands on the arguments passed in.
        /// </summary>
        void FixPointsForValidSize(IRiskRewardOrderSettings orderSettings, IRiskRewardRenderingModel renderingModel,
            IUIThreadTransformationsProvider uiThreadTransformationsProvider);

        void SetMinValidStepInPixels(IRiskRewardRenderingModel riskRewardRenderingModel, IUIThreadTransformationsProvider uiThreadTransformationsProvider,
            IThreadSafeChartSymbol symbol);
    }
}
