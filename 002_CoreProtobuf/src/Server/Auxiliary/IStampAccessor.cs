namespace Core.Protobuf.Server.Auxiliary;

/// <summary>
/// Reads the stamp (creation time) of an item of a chunked list.
/// </summary>
public interface IStampAccessor<in T>
{
    DateTime GetStamp(T obj);
}
