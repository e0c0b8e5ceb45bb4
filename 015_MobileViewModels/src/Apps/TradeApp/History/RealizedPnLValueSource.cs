/*
 * Value source holding the sum of NetProfit over the given repository items. It marks itself
 * invalid whenever the items raise Changed, and the sum is recalculated; an empty set sums to 0.
 */
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Trade.TradeStatistics;
using Mobile.Domain.ValueSources;
using System.Linq;

namespace Mobile.ViewModels.Apps.TradeApp.History
{
    [Export(InstanceKind.Dependency, typeof(IRealizedPnLValueSource))]
    public class RealizedPnLValueSource : ValueSourcePerDependency<decimal>, IRealizedPnLValueSource
    {
        private readonly IRepositoryItems<INetProfitItem> _repositoryItems;

        public RealizedPnLValueSource(IRepositoryItems<INetProfitItem> repositoryItems)
            : base(ThreadKind.Default)
        {
            _repositoryItems = repositoryItems;
            // Subscribing here ties the value's lifetime to the items; Dispose removes the
            // handler.
            _repositoryItems.Changed += OnItemsChanged;
        }

        protected override decimal CalculateValue() => _repositoryItems.Sum(model => model.NetProfit);

        private void OnItemsChanged() => Invalidate();

        public override void Dispose()
        {
            _repositoryItems.Changed -= OnItemsChanged;
            base.Dispose();
        }
    }
}
