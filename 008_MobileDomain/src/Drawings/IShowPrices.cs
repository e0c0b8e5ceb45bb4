/*
 * Drawing option for whether prices are shown.
 */
namespace Mobile.Domain.Drawings
{
    public interface IShowPrices
    {
        bool ShowPrices { get; set; }
    }
}
