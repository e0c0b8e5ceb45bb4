/*
 * Connects asynchronously, can be paused through a returned disposable handle, and reports login
 * failures with an Error.
 */
using System;
using System.Threading.Tasks;
using Mobile.Domain.Connection;

namespace Mobile.ViewModels.Services.AutoConnect;

public interface IAutoConnectService
{
    Task Connect();

	IDisposable Pause();

    event Action<Error> LoginFailed;
}
