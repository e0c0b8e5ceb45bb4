/*
 * Holds one chart panel's indicator settings together with its order, height share and main-panel
 * flag. Adding an indicator stamps the group's current SortOrder on it as its parent sort order,
 * so each indicator carries the order the group had when it joined. Only SortOrder goes through a
 * method; HeightPercentage can be set directly.
 */
using Mobile.Domain.Repositories.Collections;

namespace Mobile.AlgoModel.Indicators.Settings
{
    /// <summary>
    /// One panel of a chart on the main thread, with the indicators drawn in it.
    /// </summary>
    public class MainThreadIndicatorGroup : IMainThreadIndicatorGroup
    {
        private readonly RepositoryItemsCollection<IMainThreadIndicatorSettings> _indicators = new();

        public MainThreadIndicatorGroup(string id, int sortOrder, decimal heightPercentage, bool isMainGroup)
        {
            Id = id;
            SortOrder = sortOrder;
            HeightPercentage = heightPercentage;
            IsMainGroup = isMainGroup;
        }

        public string Id { get; }
        public int SortOrder { get; private set; }
        public IRepositoryItems<IMainThreadIndicatorSettings> Indicators => _indicators;
        public decimal HeightPercentage { get; set; }
        public bool IsMainGroup { get; }

        public void UpdateSortOrder(int sortOrder)
        {
            SortOrder = sortOrder;
        }

        public void AddIndicator(IMainThreadIndicatorSettings indicator)
        {
            indicator.UpdateParentSortOrder(SortOrder);
            _indicators.Add(indicator);
        }

        public void RemoveIndicator(IMainThreadIndicatorSettings indicator)
        {
            _indicators.Remove(indicator);
        }
    }
}
