/*
 * Command marker for toggling the chart test tools, with no members.
 */
using Core.Binding.Core;
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using Chart;
using Core.Container;
using Services;
using ViewModels.Commands;

public interface IToggleChartTestToolsCommand : IMobileCommand
{
}
