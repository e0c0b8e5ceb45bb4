/*
 * A disposable command type for toggling UI thread policy violation checks, with no members of its
 * own.
 */
using Core.Binding.Core;
namespace Mobile.ViewModels.TestTools.UIThreadPolicyViolation;

public interface IUIThreadPolicyViolationToggleCommand : IDisposable, IMobileCommand
{
}
