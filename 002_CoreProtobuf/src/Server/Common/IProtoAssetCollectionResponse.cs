using System.Collections.Generic;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// A response that carries a list of assets, whichever request it answers.
    /// </summary>
    public interface IProtoAssetCollectionResponse
    {
        List<ProtoAsset> Asset { get; }
    }
}
