/*
 * Returns an object's creation stamp by calling its own GetCreationStamp.
 */
namespace Core.Protobuf.Server.Auxiliary;

public class StampAccessor<TStampable> : IStampAccessor<TStampable> where TStampable : IStampable
{
    public DateTime GetStamp( TStampable obj )
        => obj.GetCreationStamp();
}
