/*
 * Names a value source of UISizeKind, adding no members to the per-dependency value source it
 * extends.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Controls.SizeControl;
using Mobile.ViewModels.Services.AssetClass;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence
{
    public interface IUISizeKindValueSource : IValueSourcePerDependency<UISizeKind>
    {
    }
}
