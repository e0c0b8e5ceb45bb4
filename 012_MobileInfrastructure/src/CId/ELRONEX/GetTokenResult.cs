/*
 * Adds a token string to the success flag and error of a ServerResult.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;

namespace Mobile.Infrastructure.CId.ELRONEX
{
	public class GetTokenResult : ServerResult
	{
		public GetTokenResult(bool succeed, Error error, string token) : base(succeed, error)
		{
			Token = token;
		}

		public string Token { get; }
	}
}
