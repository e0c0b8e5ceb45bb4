/*
 * Identity states numbered from one, so a default zero matches no member.
 */
namespace Mobile.Domain.CId.Account;

public enum CTIdStatus
{
	New = 1,
	Active = 2,
	Deleted = 3
}
