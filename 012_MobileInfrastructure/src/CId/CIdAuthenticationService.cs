/*
 * Answers whether the user was logged in by reading the WasLoggedIn flag kept by the
 * authentication view-model memento service; the class holds no state of its own.
 */
using Core.Container;
using Mobile.ViewModels.CId;

namespace Mobile.Infrastructure.CId
{
	[Export(typeof(ICIdAuthenticationService))]
	public class CIdAuthenticationService : ICIdAuthenticationService
	{
		private readonly ICIdAuthenticationViewModelMementoService _authenticationViewModelMementoService;

		public CIdAuthenticationService(ICIdAuthenticationViewModelMementoService authenticationViewModelMementoService)
		{
			_authenticationViewModelMementoService = authenticationViewModelMementoService;
		}

		public bool IsUserWasLoggedIn()
		{
			return _authenticationViewModelMementoService.WasLoggedIn;
		}
	}
}
