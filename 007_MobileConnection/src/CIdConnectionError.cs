/*
 * Connection error that carries the suggestion-style message text and can also record whether a
 * timeout expired.
 */
using Mobile.Domain.Connection;
using Mobile.LocalizedStrings;

namespace Mobile.Connection
{
	public class CIdConnectionError : ConnectionError
	{
		public CIdConnectionError() : base(MobileStrings.ConnectionErrorWithSuggestion)
		{
		}

		public CIdConnectionError(bool timeoutExpired) : this()
		{
			TimeoutExpired = timeoutExpired;
		}

		public bool TimeoutExpired { get; }
	}
}
