/*
 * Holds an ordered, read-only list of back stack entries, with an extension that renders the list
 * as a compact log string.
 */
#nullable enable
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Services.Navigation;

public class BackStackConfiguration : IBackStackConfiguration
{
    public IReadOnlyList<IBackStackConfigurationItem> BackStack { get; }

    public BackStackConfiguration(params IEnumerable<IBackStackConfigurationItem> backStack)
    {
        // The input is copied into a new list before it is wrapped, so later changes to the source
        // sequence do not show up in BackStack.
        BackStack = new ReadOnlyCollection<IBackStackConfigurationItem>(new List<IBackStackConfigurationItem>(backStack));
    }
}

public static class BackStackConfigurationExtensions
{
    public static string? ToLogString(this IBackStackConfiguration self)
    {
        if (self == null)
        {
            return null;
        }

        // Joins the view model type names with "->", for example
        // "TradeAppViewModel->SymbolOverviewViewModel". A null configuration gives null.
        return self.BackStack?.Select(i => i?.ViewModelType?.Name)?.JoinToString("->");
    }
}
