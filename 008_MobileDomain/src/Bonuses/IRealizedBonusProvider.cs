/*
 * Computes the realized bonus as a decimal on demand and exposes a change event.
 */
using System;

namespace Mobile.Domain.Bonuses
{
    public interface IRealizedBonusProvider
    {
        decimal CalculateRealizedBonus();
        event Action RealizedBonusChanged;
    }
}
