/*
 * Lists login methods, with Email as value 0.
 */
namespace Mobile.Domain.Connection;

public enum CIdLoginMethod
{
	Email,
	Token,
	Facebook,
	Google,
	Apple,
	OAuth
}
