using Mobile.Domain.CId.Account;

namespace Mobile.Domain.Connection;

public interface ICIdLoggedInUserService
{
	/// <summary>
	///     Возвращает пользователя с которым залогинились
	/// </summary>
	ICIdUserProfile LoggedInUser { get; }

	/// <summary>
	/// LoggedIn carries event args; SignedOut, ProfileUpdated and ProfileActivated carry nothing.
	/// </summary>
	event Action<CIdLoggedInEventArgs> LoggedIn;

	event Action SignedOut;
	event Action ProfileUpdated;
	event Action ProfileActivated;
}
