using Core.Binding.Core;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.ViewModels.Validation;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Controls.Base.MarketRange;

/// <summary>
/// A market range (slippage in pips) kept in a memento: the value and the on/off state are read
/// from and written to it, so they persist with it. Subclasses give the limits and whether the
/// range is available.
/// </summary>
public abstract class MarketRangeViewModelBase : ViewModelWithValidation, IMarketRangeViewModel
{
    private readonly MarketRangeViewModelMemento _memento;

    protected MarketRangeViewModelBase(MarketRangeViewModelMemento memento,
        IAbstractValidator validator,
        IValidationAdapterFactory validationAdapterFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory)
        : base(validator, validationAdapterFactory)
    {
        _memento = memento;
        NotAvailableCommand = mobileRelayCommandFactory.Create(OnNotAvailableCommand);
    }

    public decimal Value
    {
        get => _memento.SlippageInPipsDecimal;
        set
        {
            if (_memento.SlippageInPipsDecimal == value)
            {
                return;
            }

            _memento.SlippageInPipsDecimal = value;
            RaisePropertyChanged();
        }
    }

    public bool IsEnabled
    {
        get => _memento.IsEnabled;
        set
        {
            if (_memento.IsEnabled == value)
            {
                return;
            }

            _memento.IsEnabled = value;
            RaisePropertyChanged();
        }
    }

    public abstract bool IsAvailable { get; }

    public abstract decimal MaxValue { get; }

    public abstract decimal MinValue { get; }

    /// <summary>
    /// Run by a tap on the control while the range is not available.
    /// </summary>
    public IMobileCommand NotAvailableCommand { get; }

    /// <summary>
    /// Without a symbol there are no digits; the control then uses its own default. Symbol
    /// ranges override this.
    /// </summary>
    public virtual IThreadSafeValueSourceViewModel<DigitsInfo> DigitsInfoViewModel => null;

    /// <summary>
    /// What a tap on the unavailable range does; a range that is always available has nothing to
    /// explain, so the base does nothing.
    /// </summary>
    protected virtual void OnNotAvailableCommand()
    {
    }

    public override void Dispose()
    {
        NotAvailableCommand.Dispose();
        base.Dispose();
    }
}
