/*
 * Test tool command that also declares an Action event, EventWithoutSubscribers, for raising an
 * event that nobody listens to.
 */
using Core.Binding.Core;
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using ViewModels.Commands;

public interface ICheckRaiseEventWithoutSubscribersCommand : IMobileCommand
{
    event Action EventWithoutSubscribers;
}
