/*
 * Translates an authentication method into the login method that corresponds to it.
 */
using System;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Connection;

namespace Mobile.Domain.Extensions
{
	public static class CIdAuthMethodExtensions
	{
		/// <summary>
		/// Regular maps to Email and OAuth to Token, while the others keep their name; any unlisted
		/// value throws ArgumentOutOfRangeException.
		/// </summary>
		public static CIdLoginMethod ToLoginMethod(this CIdAuthMethod authMethod) =>
			authMethod switch
			{
				CIdAuthMethod.Regular => CIdLoginMethod.Email,
				CIdAuthMethod.Facebook => CIdLoginMethod.Facebook,
				CIdAuthMethod.Google => CIdLoginMethod.Google,
				CIdAuthMethod.Apple => CIdLoginMethod.Apple,
				CIdAuthMethod.OAuth => CIdLoginMethod.Token,
				_ => throw new ArgumentOutOfRangeException(nameof(authMethod), authMethod, null),
			};
	}
}
