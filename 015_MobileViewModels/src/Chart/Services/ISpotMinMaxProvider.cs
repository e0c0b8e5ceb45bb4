/*
 * Provides the spot price min-max range, or null.
 */
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.ViewModels.Chart.Context;
namespace Mobile.ViewModels.Chart.Services
{
    public interface ISpotMinMaxProvider
    {
        MinMax? GetSpotMinMax();
    }
}
