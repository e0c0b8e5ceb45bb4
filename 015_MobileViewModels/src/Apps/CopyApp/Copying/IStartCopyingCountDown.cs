/*
 * Countdown with a current integer value, an async start and an Updated event.
 */
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

public interface IStartCopyingCountDown : IDisposable
{
    int Value { get; }

    Task StartAsync();

    event Action Updated;
}
