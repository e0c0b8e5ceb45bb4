/*
 * Command marker for the test tool that invalidates the auth token, with no members.
 */
using Core.Binding.Core;
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using Core.Container;
using Domain.CId;
using LocalizedStrings;
using Services.Dialogs;
using ViewModels.Commands;

public interface IInvalidateAuthTokenTestToolCommand : IMobileCommand
{
}
