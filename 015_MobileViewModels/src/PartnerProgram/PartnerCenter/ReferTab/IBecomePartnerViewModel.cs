/*
 * Bindable, disposable view model for becoming a partner. It exposes visibility, whether the IB
 * request was sent, a description and the command that sends the request.
 */
using System;
using System.ComponentModel;
using Core.Binding.Core;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.ReferTab
{
    public interface IBecomePartnerViewModel : IDisposable, INotifyPropertyChanged
    {
        bool IsVisible { get; }
        bool IsIBRequestSent { get; }
        string Description { get; }
        IMobileCommand RequestCommand { get; }
    }
}
