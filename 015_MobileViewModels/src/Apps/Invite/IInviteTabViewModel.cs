using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Invite;

/// <summary>
/// A tab of the invite app. Moving between two such tabs is not a return to the app, so a tab
/// refreshes its page only when it is reached from outside the invite app.
/// </summary>
public interface IInviteTabViewModel : INotifyPropertyChanged, IDisposable
{
}
