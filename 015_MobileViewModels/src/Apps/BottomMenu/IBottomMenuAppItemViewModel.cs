/*
 * Bottom menu entry tied to an app kind, with selection state and badge text.
 */
using Mobile.Domain.Services.App;

namespace Mobile.ViewModels.Apps.BottomMenu;

public interface IBottomMenuAppItemViewModel : IBottomMenuItemViewModel
{
    AppKind AppKind { get; }

    bool IsSelected { get; }

    string BadgeValue { get; }
}
