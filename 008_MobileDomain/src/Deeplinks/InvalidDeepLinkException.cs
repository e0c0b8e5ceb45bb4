/*
 * Argument exception whose message is the text of the link that was rejected.
 */
using System;

namespace Mobile.Domain.Deeplinks
{
	public class InvalidDeepLinkException : ArgumentException
	{
		public InvalidDeepLinkException(string link)
			: base(link)
		{
		}
	}
}
