/*
 * Command marker for the test tool that throws and handles an unobserved task exception, adding no
 * members.
 */
using Core.Binding.Core;
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Tasks;
using Instrumentation.Exceptions;
using ViewModels.Commands;
using ViewModels.TestTools.GC;

public interface IThrowAndHandleUnobservedTaskExceptionCommand : IMobileCommand
{
}
