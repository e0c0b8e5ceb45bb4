/*
 * Describes one group of indicators on the chart: a fixed id, a sort order, a height share and a
 * UI-thread collection of the indicator settings it contains. Only height changes raise an event,
 * and every call to UpdateHeightPercentage raises it even when the value is unchanged.
 * UpdateSortOrder changes its value without notice.
 */
using System;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.AlgoModel.Indicators.Settings
{
    public class UIThreadIndicatorGroup : IUIThreadIndicatorGroup
    {
        public UIThreadIndicatorGroup(string id, int sortOrder, decimal heightPercentage)
        {
            Id = id;
            SortOrder = sortOrder;
            HeightPercentage = heightPercentage;
            Indicators = new RepositoryItemsCollection<UIThreadIndicatorSettings>(ThreadKind.UI);
        }

        public string Id { get; }
        public int SortOrder { get; private set; }
        public IRepositoryItemsCollection<UIThreadIndicatorSettings> Indicators { get; }
        public Decimal HeightPercentage { get; private set; }

        public event Action HeightPercentageChanged;

        public void UpdateSortOrder(int sortOrder)
        {
            SortOrder = sortOrder;
        }

        public void UpdateHeightPercentage(Decimal heightPercentage)
        {
            HeightPercentage = heightPercentage;
            HeightPercentageChanged?.Invoke();
        }
    }
}
