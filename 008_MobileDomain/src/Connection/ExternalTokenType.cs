/*
 * Lists external token kinds; Google is 0 here but 3 in CIdLoginMethod, so numbers do not carry
 * over between the two enums.
 */
namespace Mobile.Domain.Connection;

public enum ExternalTokenType
{
	Google,
	Facebook,
	Apple,
}
