using Core.Binding.Core;

namespace Mobile.ViewModels.Commands.Navigation;

/// <summary>
/// A command that opens another screen. While its navigation runs it cannot execute again, so a
/// double tap opens one screen.
/// </summary>
public interface INavigationCommand : IMobileCommand
{
}
