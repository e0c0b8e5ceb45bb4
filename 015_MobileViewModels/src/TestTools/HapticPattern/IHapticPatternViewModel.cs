/*
 * Contract of a haptic pattern screen view model that exposes its analytics screen id.
 */
namespace Mobile.ViewModels.TestTools.HapticPattern
{
    public interface IHapticPatternViewModel
    {
        string AnalyticScreenId { get; }
    }
}
