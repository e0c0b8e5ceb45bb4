/*
 * Describes what a paid-commissions card binds to. Amounts, fees, the account and transaction
 * details all arrive as ready-to-show strings, alongside the account's environment type and a
 * captioned command that leads to the investment. Formatting is therefore the job of the
 * implementing class, and views only display the values.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Apps.Blotter.Analytic.Events;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Navigation;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.Blotter.Items.Copy
{
    public interface ICopyPaidCommissionsBlotterItemViewModel : INotifyPropertyChanged, IDisposable
    {
        string Title { get; }
        string PaidAmount { get; }
        string Account { get; }
        string Description { get; }
        string CurrentBalance { get; }
        string ManagementFee { get; }
        string PerformanceFee { get; }
        string TransactionIds { get; }
        EnvironmentType EnvironmentType { get; }
        string ShowDetailsText { get; }
        Core.Binding.Core.IMobileCommand NavigateToInvestmentCommand { get; }
    }
}
