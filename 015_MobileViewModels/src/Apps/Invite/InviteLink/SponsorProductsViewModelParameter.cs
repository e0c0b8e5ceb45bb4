/*
 * Declares a memberless record, so two instances of exactly this type always compare equal.
 */
namespace Mobile.ViewModels.Apps.Invite.InviteLink;

public record SponsorProductsViewModelParameter
{
}
