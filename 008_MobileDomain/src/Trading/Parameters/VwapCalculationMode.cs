/*
 * Only 0 and 1 exist here: None is CacheData, and ClosePosition, ReversePosition, Update and
 * AllVolume all equal LiveData, so a switch cannot give them separate cases.
 */
namespace Mobile.Domain.Trading.Parameters
{
    public enum VwapCalculationMode
    {
        CacheData = 0,
        LiveData,
        ClosePosition = LiveData,
        ReversePosition = LiveData,
        None = CacheData,
        Update = LiveData,
        AllVolume = LiveData
    }
}
