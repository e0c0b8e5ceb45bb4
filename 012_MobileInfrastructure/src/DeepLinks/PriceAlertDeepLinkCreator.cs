/*
 * Builds an absolute web link that opens the price alert creation page prefilled from a given
 * alert. The query holds the price side, the crossing direction, the price in invariant format, an
 * optional comment and, under a broker condition, the user's nickname. The symbol goes into the
 * path, and the relative link is passed to IDeeplinkCreator for the host prefix.
 */
using System;
using System.Globalization;
using System.IO;
using Core.BrokerConfiguration;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.EmailAlerts;
using Mobile.Domain.CId.EmailAlerts.PriceAlerts;
using Mobile.Domain.Connection;
using Mobile.Domain.Parameters;
using Mobile.Infrastructure.Server.QualityStatistics;
using Mobile.ViewModels.Services.Deeplink;

namespace Mobile.Infrastructure.DeepLinks;

[Export(typeof(IPriceAlertDeepLinkCreator), InstanceKind.Global)]
public class PriceAlertDeepLinkCreator : IPriceAlertDeepLinkCreator
{
    private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
    private readonly IBuildConfiguration _buildConfiguration;
    private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;
    private readonly IDeeplinkCreator _deeplinkCreator;

    public PriceAlertDeepLinkCreator(
        IDeeplinkCreator deeplinkCreator,
        ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
        IBrokerConfigurationRepository brokerConfigurationRepository,
        IBuildConfiguration buildConfiguration)
    {
        _deeplinkCreator = deeplinkCreator;
        _cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
        _brokerConfigurationRepository = brokerConfigurationRepository;
        _buildConfiguration = buildConfiguration;
    }

    /// <summary>
    /// True only when the build's CrossBrokerType is not Fp and the current broker has the invite
    /// app enabled; it is evaluated again on each Create call.
    /// </summary>
    private bool NeedToAddNicknameParameter =>
        _buildConfiguration.CrossBrokerType != CrossBrokerType.Fp &&
        _brokerConfigurationRepository.CurrentBrokerConfiguration.IsInviteAppEnabled;

    public string Create(IPriceAlertForDeepLink priceAlert)
    {
        var queryStringBuilder = new QueryStringBuilder();

        // Any SpotPriceType other than Bid or Ask throws InvalidDataException, so no link is built
        // for it.
        queryStringBuilder.Add("pt", priceAlert.SpotPriceType switch
        {
            Domain.Symbols.SpotPriceType.Bid => "bid",
            Domain.Symbols.SpotPriceType.Ask => "ask",
            _ => throw new InvalidDataException()
        });       
        // CrossTo maps to "higher" and CrossingFrom to "lower"; any other condition throws
        // InvalidDataException.
        queryStringBuilder.Add("a", priceAlert.ConditionType switch
        {
            ConditionType.CrossTo => "higher",
            ConditionType.CrossingFrom => "lower",
            _ => throw new InvalidDataException()
        });        
        // Invariant culture keeps a dot as the decimal separator, so 1.2345 never becomes "1,2345"
        // under a comma-decimal locale.
        queryStringBuilder.Add("p", priceAlert.SpotPrice.ToString(CultureInfo.InvariantCulture));

        if (priceAlert.Comment.HasChars())
            queryStringBuilder.Add("c", priceAlert.Comment);

        // Without a logged-in user the value passed for "u" is null.
        if (NeedToAddNicknameParameter)
            queryStringBuilder.Add("u", _cIdMainConnectionStatusProvider.LoggedInUser?.Nickname);

        // The symbol name is percent-escaped because it sits in the path, so "EUR/USD" becomes
        // "EUR%2FUSD" and does not add a path segment.
        string link = $"price-alerts/create/{Uri.EscapeDataString(priceAlert.SymbolName)}?{queryStringBuilder}";
        return _deeplinkCreator.CreateAbsolute(link);
    }
}
