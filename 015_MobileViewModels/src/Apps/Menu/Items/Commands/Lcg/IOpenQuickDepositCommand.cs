/*
 * Command marker for quick deposit that adds nothing to the mobile command contract.
 */
using Core.Binding.Core;
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.Lcg;

using Core.Container;
using Domain.CId.LCG;
using ViewModels.Commands;

public interface IOpenQuickDepositCommand : IMobileCommand
{
}
