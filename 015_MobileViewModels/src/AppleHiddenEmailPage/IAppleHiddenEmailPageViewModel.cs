/*
 * Declares the page view model for the hidden-email page: navigable, disposable, and exposing a
 * title and an analytics screen id.
 */
using System;
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using System.ComponentModel;

namespace Mobile.ViewModels.AppleHiddenEmailPage
{
    public interface IAppleHiddenEmailPageViewModel : INavigatableViewModel, IDisposable
    {
        string Title { get; }
        string AnalyticScreenId { get; }
    }
}
