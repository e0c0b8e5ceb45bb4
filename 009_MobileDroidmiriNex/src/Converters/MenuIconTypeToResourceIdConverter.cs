/*
 * Maps a nullable MenuIconType to a nullable drawable id. Null passes through as null, so a menu
 * item can have no icon. Each listed icon type gets its own drawable, and any other value throws
 * ArgumentOutOfRangeException. The public Convert lets code use the mapping directly through the
 * shared Instance. TypedConvert is the ValueConverter override and simply forwards to it.
 */
using System;
using Core.Binding.Converters;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The drawable of a menu icon type; no image (null) when the item has no icon.
/// </summary>
public sealed class MenuIconTypeToResourceIdConverter : ValueConverter<MenuIconType?, int?>
{
    public static readonly MenuIconTypeToResourceIdConverter Instance = new();

    private MenuIconTypeToResourceIdConverter()
    {
    }

    /// <summary>
    /// Null is matched first, so the enum arms only see real values. For example,
    /// MenuIconType.Search gives ic_menu_search, and null gives null rather than an exception.
    /// </summary>
    public int? Convert(MenuIconType? value) => value switch
    {
        null => null,
        MenuIconType.ChangeLeverage => Resource.Drawable.ic_menu_change_leverage,
        MenuIconType.Chat => Resource.Drawable.ic_menu_chat,
        MenuIconType.CreatePriceAlert => Resource.Drawable.ic_menu_create_price_alert,
        MenuIconType.Danger => Resource.Drawable.ic_menu_danger,
        MenuIconType.Download => Resource.Drawable.ic_menu_download,
        MenuIconType.Edit => Resource.Drawable.ic_menu_edit,
        MenuIconType.EnableMemoryMeasurement => Resource.Drawable.ic_menu_enable_memory_measurement,
        MenuIconType.FollowUs => Resource.Drawable.ic_menu_follow_us,
        MenuIconType.GC => Resource.Drawable.ic_menu_gc,
        MenuIconType.List => Resource.Drawable.ic_menu_list,
        MenuIconType.ManagePlugins => Resource.Drawable.ic_menu_manage_plugins,
        MenuIconType.MemoryMonitor => Resource.Drawable.ic_menu_memory_monitor,
        MenuIconType.MyElronex => Resource.Drawable.ic_menu_my_elronex,
        MenuIconType.NewDemoAccount => Resource.Drawable.ic_menu_new_demo_account,
        MenuIconType.NewLiveAccount => Resource.Drawable.ic_menu_new_live_account,
        MenuIconType.NewTradingAccount => Resource.Drawable.ic_menu_new_trading_account,
        MenuIconType.Report => Resource.Drawable.ic_menu_report,
        MenuIconType.Search => Resource.Drawable.ic_menu_search,
        MenuIconType.Settings => Resource.Drawable.ic_menu_settings,
        MenuIconType.Share => Resource.Drawable.ic_menu_share,
        MenuIconType.SignOut => Resource.Drawable.ic_menu_sign_out,
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
    };

    /// <summary>
    /// The converter parameter is not used.
    /// </summary>
    protected override int? TypedConvert(MenuIconType? value, object parameter) => Convert(value);
}
