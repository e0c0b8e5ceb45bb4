/*
 * Blotter item for a sign-in event, giving application, device, city and IP text, a map
 * coordinate, a command to manage sessions and a sign-in time.
 */
using Core.Binding.Core;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.Blotter.Items.CtidLogin;

public interface ICtidLoginItemViewModel : IBlotterItemViewModel
{
    string Application { get; }

    string Device { get; }

    string City { get; }

    string IpAddress { get; }

    string Title { get; }

    /// <summary>
    /// The sign-in time comes from a thread-safe value source rather than a fixed string.
    /// </summary>
    IThreadSafeValueSourceViewModel<string> SignInTimeViewModel { get; }

    IMobileCommand ManageSessionsCommand { get; }
    
    MapCoordinate Coordinate { get; }
}
