/*
 * Creates a bonus view model from a single bonus transaction.
 */
using Mobile.Domain.Bonuses;

namespace Mobile.ViewModels.Apps.TradeApp.Bonuses
{
    public interface IBonusViewModelFactory
    {
        IBonusViewModel Create(IBonusTransaction bonusTransaction);
    }
}
