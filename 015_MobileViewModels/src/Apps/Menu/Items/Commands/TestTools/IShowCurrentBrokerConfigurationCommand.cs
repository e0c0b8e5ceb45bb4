/*
 * Command marker for the test tool that shows the current broker configuration, with no members.
 */
using Core.Binding.Core;
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using Core.Container;
using Core.BrokerConfiguration;
using Domain.Parameters;
using LocalizedStrings;
using Services.Dialogs;
using ViewModels.Commands;

public interface IShowCurrentBrokerConfigurationCommand : IMobileCommand
{
}
