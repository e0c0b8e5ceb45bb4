using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Connection;
using Mobile.Domain.Repositories;
using Mobile.Infrastructure.Server.Repositories.Symbols;

namespace Mobile.Infrastructure.Server.Tests;

/// <summary>
/// The symbol categories that the symbol tree groups by, made by the program's container: once the asset classes are
/// in, the category list is asked for, and its answer names each category and gives it its asset class.
/// </summary>
public class SymbolCategoryTests
{
    [Fact]
    public void Categories_get_their_names_and_asset_classes_from_the_category_list()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var server = new FakeServerCommunicator();
        var container = new ExportContainer([typeof(SymbolCategoryRepository).Assembly, typeof(ISymbolCategoryRepository).Assembly]);
        container.RegisterInstance<IServerCommunicator>(server);
        var categories = container.Resolve<ISymbolCategoryRepository>();
        server.SetReady(true);

        var assetClasses = new ProtoAssetClassListRes();
        assetClasses.AssetClass.Add(new ProtoAssetClass { Id = 1, Name = "Forex" });
        server.Push(assetClasses);
        Assert.Contains(server.SentRequests, r => r is ProtoSymbolCategoryListReq);
        Assert.False(categories.IsReady);

        var list = new ProtoSymbolCategoryListRes();
        list.SymbolCategory.Add(new ProtoSymbolCategory { Id = 7, AssetClassId = 1, Name = "Majors", IsDomEnabled = true });
        server.Push(list);

        var majors = categories.GetCategoryByIdOrDefault(7, "EURUSD", 1);
        Assert.True(categories.IsReady);
        Assert.Equal(("Majors", "Forex", true), (majors.Name, majors.AssetClass.Name, majors.IsDomEnabled));
        Assert.Equal(string.Empty, categories.GetCategoryByIdOrDefault(8, "XAUUSD", 2).Name);
    }
}
