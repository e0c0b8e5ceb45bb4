/*
 * Read-only flags telling the deal detail cards which optional fields to show. Several cards
 * expose matching visibility properties such as AreUsdVolumesVisible and IsChannelVisible.
 */
namespace Mobile.ViewModels.DealDetails
{    
    public interface IDealDetailsFieldsVisibilityProvider
    {
        bool AreUsdVolumesVisible { get; }
        bool AreClientBuySellFieldsVisible { get; }
        bool IsSpotPriceVisible { get; }
        bool IsChannelVisible { get; }
        bool IsMatchingTimeVisible { get; }
        bool IsExecutionTimeVisible { get; }
        bool AreCommissionsAndFeesVisible { get; }
        bool AreSwapsVisible { get; }
        bool IsFilledVolumeVisible { get; }
    }
}
