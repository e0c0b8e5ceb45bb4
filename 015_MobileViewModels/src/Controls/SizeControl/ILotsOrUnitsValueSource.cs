/*
 * Value source of the asset class trading mode, with no members of its own.
 */
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.Controls.SizeControl
{
    public interface ILotsOrUnitsValueSource : IValueSourcePerDependency<AssetClassTradingMode>
    {
    }
}
