/*
 * Declares a read-only integer sort order shared by sortable items.
 */
namespace Mobile.AlgoModel.Indicators.Settings;

public interface ISortOrder
{
    int SortOrder { get; }
}
