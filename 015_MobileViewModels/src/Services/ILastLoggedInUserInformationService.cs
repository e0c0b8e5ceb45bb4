/*
 * Exposes details of the last logged-in user: account name, login, environment, broker, and
 * account type and status fields, several of them nullable value types. Updated and LoginChanged
 * are separate events.
 */
using System;
using Mobile.Domain.Account;

namespace Mobile.ViewModels.Services;

public interface ILastLoggedInUserInformationService
{
    string AccountName { get; }
    long? Login { get; }
    string DepositAssetClassName { get; }
    EnvironmentType? EnvironmentType { get; }
    bool IsSwapFree { get; }
    AccountType? AccountType { get; }
    bool? IsLimittedRisk { get; }
    AccountSharingStatus? SharingStatus { get; }
    string BrokerName { get; }
    string BrokerTitle { get; }
    string PlantId { get; }
    string Environment { get; }
    AccountLifetimeType? AccountLifetimeType { get; }

    event Action Updated;

    event Action LoginChanged;
}
