using Core.Binding.Core;

namespace Mobile.ViewModels.Apps.Menu.Items.Commands.Elronex;

/// <summary>
/// Opens the broker's client area in the browser.
/// </summary>
public interface IOpenMyElronexCommand : IMobileCommand
{
}
