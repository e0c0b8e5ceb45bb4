using Mobile.Connection.Connection;

namespace Mobile.Connection.Translators
{
	/// <summary>
	/// Translates failed replies of the trading server.
	/// </summary>
	public interface IServerErrorTranslator : IResponseErrorTranslator
	{
	}
}
