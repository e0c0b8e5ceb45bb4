namespace Mobile.Connection.Log
{
	/// <summary>
	/// Gives the log text of a proto object.
	/// </summary>
	public interface IProtoObjectLogger
	{
		string GetLogMessageFor(object protoObject);
	}
}
