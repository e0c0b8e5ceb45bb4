/*
 * Immutable equity snapshot at one moment, holding the equity value, the balance and the min and
 * max equity. IsDefault recognises the all-zero struct, such as default(Equity).
 */
using System;

namespace Mobile.Domain.Copy.Equity;

public readonly struct Equity
{
    public DateTime DateTime { get; }

    public double EquityValue { get; }
    public double MaxEquity { get; }
    public double MinEquity { get; }
    public double Balance { get; }

    /// <summary>
    /// The constructor takes balance before minEquity and maxEquity, which differs from the order
    /// the properties are declared in.
    /// </summary>
    public Equity(DateTime dateTime, double equityValue, double balance, double minEquity, double maxEquity)
    {
        DateTime = dateTime;
        EquityValue = equityValue;
        Balance = balance;
        MinEquity = minEquity;
        MaxEquity = maxEquity;
    }

    public bool IsDefault()
    {
        return DateTime == default && EquityValue == 0 && MaxEquity == 0 && MinEquity == 0 && Balance == 0;
    }
}
