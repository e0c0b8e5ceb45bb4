/*
 * Sort keys: a decimal number and a name string.
 */
namespace Mobile.Domain.Sorting
{
    public interface ISortable
    {
        decimal SortingNumber { get; }
        string SortingName { get; }
    }
}
