/*
 * Account lifecycle states; Deleted is zero, so an unset value reads as Deleted.
 */
namespace Mobile.Domain.CId.Account;

public enum AccountStatus
{
	Deleted,
	
	Active,

	Inactive
}
