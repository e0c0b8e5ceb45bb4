namespace Core.Protobuf.Common
{
    /// <summary>
    /// A message that writes its own fields into a log builder.
    /// </summary>
    public interface ILoggableProtoObject
    {
        void Log(IProtoLogBuilder builder);
    }
}
