/*
 * Maps registration methods, account creation reasons and trade sides to the short words that
 * analytics events carry. The two enum switches fall back to unknown for any value they don't
 * list.
 */
using Mobile.Domain.Account;
using Mobile.Domain.CId;
using Mobile.Domain.Traders;

namespace Mobile.Infrastructure.Analytic.Events.Handlers.Extensions;

/// <summary>
/// Values as the analytics events name them: short lowercase words.
/// </summary>
public static class AnalyticStringExtensions
{
    public static string ToAnalyticString(this CIdAccountRegistrationMethod method) => method switch
    {
        CIdAccountRegistrationMethod.Email => "email",
        CIdAccountRegistrationMethod.Facebook => "facebook",
        CIdAccountRegistrationMethod.Google => "google",
        CIdAccountRegistrationMethod.Apple => "apple",
        _ => "unknown"
    };

    /// <summary>
    /// Reasons made of several words use camelCase, so these results are not all lowercase.
    /// </summary>
    public static string ToAnalyticString(this AccountCreationReason reason) => reason switch
    {
        AccountCreationReason.GenericAccountCreation => "generic",
        AccountCreationReason.FirstAccountCreation => "firstAccount",
        AccountCreationReason.RegularOnMainButtonPressed => "mainButton",
        AccountCreationReason.AutoByDefaultAccount => "autoDefaultAccount",
        AccountCreationReason.AfterSampleAccountVerification => "afterSampleAccountVerification",
        _ => "unknown"
    };

    /// <summary>
    /// Anything other than Buy, including values outside the enum, maps to sell.
    /// </summary>
    public static string ToAnalyticString(this TradeSide tradeSide) => tradeSide == TradeSide.Buy ? "buy" : "sell";
}
