/*
 * Command marker for the crash test with timeout tool, adding no members of its own.
 */
using Core.Binding.Core;
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using System;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Timers.PowerConsumingTimer;
using ViewModels.Commands;

public interface ICrashTestWithTimeoutCommand : IMobileCommand
{
}
