/*
 * Lists referral volume entries in a UIThreadCollection for binding; it raises property changes
 * and is disposable.
 */
using System;
using System.ComponentModel;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.ReferTab
{
    public interface IGroupVolumeViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        public UIThreadCollection<IReferralVolumeViewModel> Items { get; }
    }
}
