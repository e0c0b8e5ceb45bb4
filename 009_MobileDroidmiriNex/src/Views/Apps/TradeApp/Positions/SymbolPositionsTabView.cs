/*
 * Binds SymbolPositionsTabViewModel to the shared positions layout and inherits all lists,
 * bindings and localized text from the base.
 */
using Android.Content;
using Android.Runtime;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Apps.TradeApp.Positions;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.Positions;

public class SymbolPositionsTabView : PositionsTabViewBase<SymbolPositionsTabViewModel>;
