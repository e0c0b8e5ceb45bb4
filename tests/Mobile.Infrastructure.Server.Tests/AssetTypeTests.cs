using Core.Container;
using Core.Protobuf.JavaMirror.Messages;
using Core.Protobuf.Server.Common;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories.Assets;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Repositories.Assets;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// The assets of the asset list, made by the program's container: each keeps the type its message carries (a currency
/// when it carries none), which tells a forex symbol from a metal or an index.
/// </summary>
public class AssetTypeTests
{
    [Fact]
    public void Assets_keep_the_type_of_the_asset_list()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var server = new FakeServerCommunicator();
        var container = new ExportContainer([typeof(AssetRepository).Assembly, typeof(IAssetRepository).Assembly]);
        container.RegisterInstance<IServerCommunicator>(server);
        var assets = container.Resolve<IAssetRepository>();
        server.SetReady(true);

        var list = new ProtoAssetListRes();
        list.Asset.Add(new ProtoAsset { AssetId = 1, Name = "US500", AssetType = ProtoCHAssetType.Indices });
        list.Asset.Add(new ProtoAsset { AssetId = 2, Name = "USD" });
        server.Push(list);

        AssetType? TypeOf(string name)
        {
            AssetType? type = null;
            assets.GetAssetByNameAsync(name).Completed += result => type = result.Asset?.AssetType;
            return type;
        }

        Assert.Equal(AssetType.Indices, TypeOf("US500"));
        Assert.Equal(AssetType.Currency, TypeOf("USD"));
    }
}
