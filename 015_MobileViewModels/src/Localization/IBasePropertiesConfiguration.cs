/*
 * Read-only switches for which base properties are shown, plus the minimum change title.
 */
namespace Mobile;

public interface IBasePropertiesConfiguration
{
    bool IsBaseAssetVisible { get; }
    bool IsQuoteAssetVisible { get; }
    string MinimumChangeTitle { get; }
    bool IsPipPositionVisible { get; }
    bool IsUnitRiskVisible { get; }
}
