/*
 * An account row in the linked-accounts selector. It carries the account itself, its broker logo,
 * display texts and icon type, and flags for unavailability, swap-free and required confirmation.
 * A command handles the confirmation step. It repeats the sharing status, group flag and change
 * event from the list item contract.
 */
using System;
using System.Diagnostics;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories;
using Mobile.ViewModels.Accounts.EmailConfirmation;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services;

namespace Mobile.ViewModels.Accounts.Selector;

public interface ILinkedAccountViewModel : ITradingAccountItemViewModel, IDisposable
{
    IBrokerLogoViewModel BrokerLogoViewModel { get; }
    bool TemporaryUnavailable { get; }
    bool IsUnavailable { get; }
    bool IsConfirmationRequired { get; }
    IAsyncMobileCommand ConfirmationRequiredCommand { get; }
    string TitleWithBrokerName { get; }
    ICIdTraderAccount Account { get; }
    bool HasName { get; }
    string Title { get; }
    LinkedAccountIconType IconType { get; }
    bool IsSwapFree { get; }
    string ShortDetailsText { get; }
    AccountSharingStatus AccountSharingStatus { get; }
    bool IsFirstInGroup { get; set; }
    event Action SharingStatusChanged;
}
