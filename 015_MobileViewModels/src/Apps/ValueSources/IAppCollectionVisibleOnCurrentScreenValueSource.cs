/*
 * A value source of a single boolean, given its own interface so that this one flag can be
 * injected by type.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Parameters;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.ValueSources;

public interface IAppCollectionVisibleOnCurrentScreenValueSource : IValueSource<bool>
{
}
