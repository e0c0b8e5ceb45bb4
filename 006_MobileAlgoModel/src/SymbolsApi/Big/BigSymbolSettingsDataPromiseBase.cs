/*
 * Base for settings promises. A derived class calls BeginLoad once it holds an exchange rate; the
 * symbol's dynamic leverage is then requested, and the promise completes from the symbol model.
 * The outcome is one of three: a success carrying SymbolInfoData built from the model's fields, a
 * DynamicLeverageObtainingError failure when the leverage request fails, or a Timeout failure when
 * the timeout base class calls OnTimeout. Every outcome goes through
 * RaiseCompleteWithSynchronization.
 */
using System;
using System.Threading;
using Mobile.AlgoModel.Messages.SymbolsApi;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Core.Tools.Timers.PowerConsumingTimer;

namespace Mobile.AlgoModel.SymbolsApi.Big
{
public abstract class BigSymbolSettingsDataPromiseBase : PromiseWithTimeoutBase< BigSymbolSettingsDataPromiseResult >
{
    private readonly IDynamicLeverageRepository _dynamicLeverageRepository;
    private readonly ISymbol _symbolModel;
    private decimal _exchangeRate;

    protected BigSymbolSettingsDataPromiseBase( ISymbol symbolModel,
                                                IDynamicLeverageRepository dynamicLeverageRepository,
                                                IPowerConsumingMainThreadTimerFactory timerFactory,
                                                TimeSpan timeoutInterval,
                                                CancellationToken cancellationToken ) : base( timerFactory, timeoutInterval, cancellationToken )
    {
        _symbolModel = symbolModel;
        _dynamicLeverageRepository = dynamicLeverageRepository;
    }

    protected override void OnTimeout()
    {
        RaiseCompleteWithSynchronization( BigSymbolSettingsDataPromiseResult.CreateFailed( BigSymbolSettingsDataPromiseError.Timeout ) );
    }

    /// <summary>
    /// Must run after the derived class has its exchange rate. Nothing in this class starts the
    /// load, so without this call only OnTimeout can complete the promise from here.
    /// </summary>
    protected void BeginLoad( decimal exchangeRate )
    {
        _exchangeRate = exchangeRate;
        _dynamicLeverageRepository.GetLeverageBySymbolModelAsync( _symbolModel ).OnCompleted( OnDynamicLeveragePrepared );
    }

    private void OnDynamicLeveragePrepared( DynamicLeveragePromiseResult dynamicLeveragePromiseResult )
    {
        if ( !dynamicLeveragePromiseResult.Succeed )
        {
            RaiseCompleteWithSynchronization( BigSymbolSettingsDataPromiseResult.CreateFailed( BigSymbolSettingsDataPromiseError.DynamicLeverageObtainingError ) );
            return;
        }

       // Decimal sizes and volume limits are cast to double for SymbolInfoData, while Digits and
       // PipPosition are copied as they are. TickSize comes from DigitsInfo.MinimumChange.
       RaiseCompleteWithSynchronization( BigSymbolSettingsDataPromiseResult.CreateSuccess( new SymbolInfoData()
       {
           Id = _symbolModel.Id,
           Name = _symbolModel.Name,
           Description = _symbolModel.Description,
           LotSize = (double)_symbolModel.LotSize,
           TickSize = (double)_symbolModel.DigitsInfo.MinimumChange,
           PipSize = (double)_symbolModel.DigitsInfo.PipSize,
           Digits = _symbolModel.DigitsInfo.Digits,
           PipPosition = _symbolModel.DigitsInfo.PipPosition,
           VolumeInUnitsMin = (double)_symbolModel.VolumeConstraints.Min,
           VolumeInUnitsMax = (double)_symbolModel.VolumeConstraints.Max,
           VolumeInUnitsStep = (double)_symbolModel.VolumeConstraints.Step
       } ) );
    }
}
}
