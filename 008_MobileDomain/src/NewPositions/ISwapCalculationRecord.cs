/*
 * Swap record holding the charged and current swap amounts, the time and the deposit currency.
 */
using System;

namespace Mobile.Domain.NewPositions;

public interface ISwapCalculationRecord
{
    decimal ChargedSwap { get; }

    decimal CurrentSwap { get; }

    DateTime DateTime { get; }

    string DepositCurrency { get; }
}
