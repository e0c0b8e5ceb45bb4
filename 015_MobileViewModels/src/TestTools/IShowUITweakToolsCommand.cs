/*
 * A separate IMobileCommand type for the UI tweak tools entry; it declares no members.
 */
using Core.Binding.Core;

namespace Mobile.ViewModels.TestTools;

public interface IShowUITweakToolsCommand : IMobileCommand
{
}
