using System;
using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.WebView;

namespace Mobile.ViewModels.Apps.CopyApp.Help;

/// <summary>
/// The copy help page that the copy app's help button pushes: a web page under its title.
/// </summary>
public interface ICopyHelpViewModel : INavigatableViewModel, ITitleProvider, IWebViewContainer, IDisposable
{
    string Url { get; }
    bool ShowSendEmail { get; }
    IMobileCommand SendEmailCommand { get; }
}
