/*
 * A navigable, disposable view model with change notification. It exposes a title, an analytics
 * screen id and one follow command for each of five social networks.
 */
using System;
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.FollowUs;
using System.ComponentModel;

namespace Mobile.ViewModels.FollowUs;

public interface IFollowUsViewModel : INotifyPropertyChanged, INavigatableViewModel, IDisposable
{
    string Title { get; }
    string AnalyticScreenId { get; }
    IFollowUsCommand FacebookCommand { get; }
    IFollowUsCommand TwitterCommand { get; }
    IFollowUsCommand InstagramCommand { get; }
    IFollowUsCommand LinkedInCommand { get; }
    IFollowUsCommand TelegramCommand { get; }
}
