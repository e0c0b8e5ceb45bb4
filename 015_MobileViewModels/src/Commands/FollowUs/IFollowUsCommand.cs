/*
 * An asynchronous mobile command that its holder must also dispose.
 */
using System;
using System.Threading.Tasks;
using Mobile.ViewModels.Commands.Async;

namespace Mobile.ViewModels.Commands.FollowUs;

public interface IFollowUsCommand : IAsyncMobileCommand, IDisposable
{
}
