/*
 * Validates a pending order's expiry date and its time separately, each told whether expiry is on,
 * and reports readiness through the shared ready status contract.
 */
using System;
using Core.Container;
using Core.Tools;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Time;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation;

public interface IPendingOrderExpiryValidator : IReadyStatusProviderBase
{
    string? ValidateDate(bool isEnabled, DateTime expiryDate);
    string? ValidateTime(bool isEnabled, DateTime expiryDate, TimeSpan expiryTime);
}
