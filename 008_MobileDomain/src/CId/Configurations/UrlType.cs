/*
 * Invite URL kinds; the last three names alias the first three values.
 */
namespace Mobile.Domain.CId.Configurations;

public enum UrlType
{
	InviteSettings,

	InvitePartner,

	InvitedTraders,

	Settings = InviteSettings,

	PartnersIndex = InvitePartner,

	Invited = InvitedTraders
}
