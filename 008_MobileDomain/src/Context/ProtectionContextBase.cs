/*
 * Stores a protective level as a pips distance from the entry price rather than as a price,
 * converting in both directions through IPriceCalculationService. SetPips turns a price into pips
 * and enables the protection. GetPrice turns the stored pips back into a price for a given side,
 * digits and entry price, so the same distance yields a new price when a different entry price is
 * passed.
 */
using Core.Tools.Extensions;
using Core.Tools.Time;
using Mobile.Domain.Symbols;
using Mobile.Domain.Protection;
using Mobile.Domain.Time;
using Mobile.Domain.Traders;
using Mobile.Domain.User;

namespace Mobile.Domain.Context;

public abstract class ProtectionContextBase : IProtectionContext
{
    private readonly IPriceCalculationService _priceCalculationService;
    private bool _isSet;
    private decimal _pipsValue;

    protected ProtectionContextBase(IPriceCalculationService priceCalculationService) => 
        _priceCalculationService = priceCalculationService;

    public decimal PipsValue
    {
        get => _pipsValue;
        set
        {
            // Equals compares decimals by value, so 1.0m and 1.00m count as the same and raise no
            // event.
            if (Equals(_pipsValue, value))
                return;

            _pipsValue = value;
            PipsValueChanged.Raise();
        }
    }

    public bool IsEnabled
    {
        get => _isSet;
        set
        {
            if (Equals(_isSet, value))
                return;

            _isSet = value;
            IsEnabledChanged.Raise();
        }
    }

    public event Action PipsValueChanged;
    public event Action IsEnabledChanged;

    public void SetPips(decimal? protectionPrice, TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice)
    {
        // A null price only disables the protection; the previous PipsValue is kept, and GetPrice
        // returns null until SetPips is called with a price again.
        if (protectionPrice == null)
        {
            IsEnabled = false;
            return;
        }

        // Enabling comes first, so IsEnabledChanged handlers run before PipsValue holds the newly
        // calculated distance.
        IsEnabled = true;
        PipsValue = _priceCalculationService.CalculatePips(protectionPrice.NotNull(), tradeSide, digitsInfo, entryPrice);
    }

    public decimal? GetPrice(TradeSide tradeSide, DigitsInfo digitsInfo, decimal entryPrice) => 
        !IsEnabled ? null : _priceCalculationService.CalculatePrice(PipsValue, tradeSide, digitsInfo, entryPrice);
}
