/*
 * Renders an external-token authentication result as a short log string.
 */
using System.Text;
using Core.Tools.Extensions;
using Mobile.Domain.CId.Authentication;

namespace Mobile.Domain.Extensions
{
	public static class CIdExternalTokenAuthenticationResultExtensions
	{
		public static string FormatForLog(this CIdExternalTokenAuthenticationResult result)
		{
			if (result == null)
			{
				return "null";
			}

			var sb = new StringBuilder();
			sb.Append($"Succeed: {result.Succeed}");
			sb.Append($", IsNewlyCreated: {result.IsNewlyCreated}");
			// With a null Profile the null-conditional skips ToStringOrNullValue and the UserId
			// part stays empty.
			sb.Append($", UserId: {result.Profile?.UserId.ToStringOrNullValue()}");

			return sb.ToString();
		}
	}
}
