/*
 * Maps server error responses to Error objects carrying the response's code and description.
 */
using Core.Container;
using Core.Protobuf.Common;
using Mobile.Connection.Connection.CId.Translators;
using Mobile.Domain.Connection;

namespace Mobile.Connection.Translators
{
	[Export(typeof(IServerErrorTranslator))]
	public class ServerErrorTranslator : ErrorTranslatorBase<Error>, IServerErrorTranslator
	{
		/// <summary>
		/// The fallback error has an empty code and nothing else.
		/// </summary>
		protected override Error CreateDefaultError()
		{
			return new Error(string.Empty);
		}

		protected override Error Translate(IErrorResponse errorResponse)
		{
			return new Error(errorResponse.ErrorCode, errorResponse.Description);
		}
	}
}
