using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Binding.Interaction;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Parameters;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Dialogs;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Help;

public interface ICopyHelpViewModel : INotifyPropertyChanged, IDisposable
{
    string AnalyticScreenId { get; }
    string Url { get; }
    string Title { get; }
    bool ShowSendEmail { get; }
    IMobileCommand SendEmailCommand { get; }
    bool CanGoBack { get; set; }
    IViewInteraction GoBackViewInteraction { get; }
}
