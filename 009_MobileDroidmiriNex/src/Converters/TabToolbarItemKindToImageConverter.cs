/*
 * Maps each TabToolbarItemKind to a drawable id for a toolbar button through the single Instance;
 * the private constructor allows no other instance. Paired kinds have separate drawables, so the
 * icon changes when a bound kind switches between them. The pairs are Filter and FilterActive,
 * AggregatePositions and UnaggregatePositions, StrategyProvidersCards and StrategyProvidersList,
 * and FullScreen and CollapseScreen.
 */
using System;
using Core.Binding.Converters;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The icon of a toolbar button. A kind without an icon throws, so a new kind needs one here.
/// </summary>
public sealed class TabToolbarItemKindToImageConverter : ValueConverter<TabToolbarItemKind, int>
{
    public static readonly TabToolbarItemKindToImageConverter Instance = new();

    private TabToolbarItemKindToImageConverter()
    {
    }

    /// <summary>
    /// The parameter is ignored. An unlisted kind fails only when it is converted, with
    /// ArgumentOutOfRangeException, not when the code is built.
    /// </summary>
    protected override int TypedConvert(TabToolbarItemKind value, object parameter)
        => value switch
        {
            TabToolbarItemKind.FindAndAddSymbols => Resource.Drawable.ic_toolbar_find_and_add_symbols,
            TabToolbarItemKind.AggregatePositions => Resource.Drawable.ic_toolbar_aggregate_positions,
            TabToolbarItemKind.UnaggregatePositions => Resource.Drawable.ic_toolbar_unaggregate_positions,
            TabToolbarItemKind.Filter => Resource.Drawable.ic_toolbar_filter,
            TabToolbarItemKind.FilterActive => Resource.Drawable.ic_toolbar_filter_active,
            TabToolbarItemKind.StrategyProvidersCards => Resource.Drawable.ic_toolbar_cards,
            TabToolbarItemKind.StrategyProvidersList => Resource.Drawable.ic_toolbar_list,
            TabToolbarItemKind.Menu => Resource.Drawable.ic_toolbar_menu,
            TabToolbarItemKind.TopMenu => Resource.Drawable.ic_toolbar_top_menu,
            TabToolbarItemKind.Search => Resource.Drawable.ic_toolbar_search,
            TabToolbarItemKind.Sort => Resource.Drawable.ic_toolbar_sort,
            TabToolbarItemKind.MarkFavorite => Resource.Drawable.ic_favorite_24dp,
            TabToolbarItemKind.UnmarkFavorite => Resource.Drawable.ic_favorite_yellow_24dp,
            TabToolbarItemKind.Share => Resource.Drawable.ic_toolbar_share,
            TabToolbarItemKind.FilterFollowers => Resource.Drawable.ic_toolbar_filter_followers,
            TabToolbarItemKind.Help => Resource.Drawable.ic_toolbar_help,
            TabToolbarItemKind.Email => Resource.Drawable.ic_toolbar_email,
            TabToolbarItemKind.Settings => Resource.Drawable.ic_toolbar_settings,
            TabToolbarItemKind.FullScreen => Resource.Drawable.ic_toolbar_full_screen,
            TabToolbarItemKind.CollapseScreen => Resource.Drawable.ic_toolbar_collapse_screen,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
}
