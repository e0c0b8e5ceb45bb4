/*
 * A trader rank entry with a name, commission text and selection flag, which raises property
 * changes.
 */
using System;
using System.ComponentModel;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.ReferTab
{
    public interface ITraderRankViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        bool IsSelected { get; }
        string Name { get; }
        string Commission { get; }
    }
}
