/*
 * Groups select-investment account rows under one broker, with a title and broker name, in a
 * UI-thread collection.
 */
using Mobile.ViewModels.Instrumentation.Collections;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment;

public interface ISelectInvestmentBrokerViewModel : INotifyPropertyChanged, IDisposable
{
    string Title { get; }

    string BrokerName { get; }

    IUIThreadCollection<ISelectInvestmentAccountViewModel> Accounts { get; }
}
