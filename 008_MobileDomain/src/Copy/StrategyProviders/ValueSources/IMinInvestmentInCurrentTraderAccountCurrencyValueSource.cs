using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.StrategyProviders.ValueSources
{
    /// <summary>
    /// Minimum investment of a strategy in the selected account's currency; null while no account is selected.
    /// </summary>
    public interface IMinInvestmentInCurrentTraderAccountCurrencyValueSource : IValueSourcePerDependency<decimal?>
    {
    }
}
