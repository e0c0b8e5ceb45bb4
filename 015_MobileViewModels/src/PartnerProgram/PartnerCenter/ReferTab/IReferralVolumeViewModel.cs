/*
 * A titled volume entry of the kind listed by the group volume view model.
 */
namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.ReferTab
{
    public interface IReferralVolumeViewModel
    {
        string Title { get; }
        decimal Volume { get; }
    }
}
