/*
 * A command type for the troubleshooting click action, adding no members to IMobileCommand.
 */
using Core.Binding.Core;

namespace Mobile.ViewModels.TestTools.TroubleshootingClickCommand;

public interface ITroubleshootingClickCommand : IMobileCommand
{
}
