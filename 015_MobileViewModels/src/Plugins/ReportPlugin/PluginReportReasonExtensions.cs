/*
 * Maps each report reason to its localized display text, which serves as a report row's title. Any
 * unlisted value throws ArgumentOutOfRangeException, including an integer cast outside the enum.
 * The provider builds a row for every enum value, so each new member needs an entry here.
 */
using Mobile.LocalizedStrings;
using System;

namespace Mobile.ViewModels.Plugins.ReportPlugin;

public static class PluginReportReasonExtensions
{
    public static string ToLocalizedString(this PluginReportReason reason)
    {
        return reason switch
        {
            PluginReportReason.Dislike => MobileStrings.ReportPluginDoNotLikeIt,
            PluginReportReason.Bullying => MobileStrings.ReportPluginBullyingOrUnwantedContent,
            PluginReportReason.Suicide => MobileStrings.ReportPluginSuicideOrSelfInjury,
            PluginReportReason.Violence => MobileStrings.ReportPluginViolenceHateOrExploitation,
            PluginReportReason.RestrictedItems => MobileStrings.ReportPluginSellingOrPromotingRestrictedItems,
            PluginReportReason.SexualContent => MobileStrings.ReportPluginNudityOrSexualContent,
            PluginReportReason.Scam => MobileStrings.ReportPluginScamFraudOrSpam,
            PluginReportReason.FalseInformation => MobileStrings.ReportPluginFalseInformation,
            PluginReportReason.Other => MobileStrings.ReportPluginOtherUnlawfulContent,
            _ => throw new ArgumentOutOfRangeException(nameof(reason), "Unknown PluginReportReason")
        };
    }
}
