/*
 * Ways a user signs in: own credentials, three social providers, or OAuth.
 */
namespace Mobile.Domain.CId.Authentication;

public enum CIdAuthMethod
{
	Regular,
	
	Facebook,
	
	Google,
	
	Apple,
	
	OAuth
}
