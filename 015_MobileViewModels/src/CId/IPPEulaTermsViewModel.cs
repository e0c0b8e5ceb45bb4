/*
 * Terms acceptance view model. Its commands open the EULA, the privacy policy and the terms and
 * conditions, and its settable acceptance flag comes with an AcceptedChanged event.
 */
using System;
using System.ComponentModel;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.CId;

public interface IPPEulaTermsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    IMobileCommand OpenEulaCommand { get; }
    IMobileCommand OpenPrivacyPolicyCommand { get; }
    IMobileCommand OpenTermsAndConditionsCommand { get; }

    bool IsAccepted { get; set; }

    event Action AcceptedChanged;
}
