using System;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AutoCloseFollowerScreen;

/// <summary>
/// Closes one follower screen when what it shows is gone. Disposing it stops the watching.
/// </summary>
public interface IAutoCloseFollowerScreenService : IDisposable
{
}
