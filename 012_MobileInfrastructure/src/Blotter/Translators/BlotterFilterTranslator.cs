using Core.Container;
using Core.Protobuf.Blotter;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application;
using Mobile.Domain.Blotter;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories.Account;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.Infrastructure.Blotter.Translators
{
  [Export(typeof(IBlotterFilterTranslator))]
  public class BlotterFilterTranslator : IBlotterFilterTranslator
  {
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BlotterFilterTranslator));

    private readonly IBlotterExcludedTypesProvider _blotterExcludedTypesProvider;
    private readonly ICrossBrokerBlotterFilterTranslatorHelper _crossBrokerBlotterFilterTranslatorHelper;
    private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;
    private readonly IProtoBlotterExcludedTypesValidator _protoBlotterExcludedTypesValidator;
    private readonly IBlotterTranslatorsMap _translatorsMap;

    public BlotterFilterTranslator(IBlotterTranslatorsMap translatorsMap, ILoginableLinkedAccountRepository loginableLinkedAccountRepository,
      ICrossBrokerBlotterFilterTranslatorHelper crossBrokerBlotterFilterTranslatorHelper, IBlotterExcludedTypesProvider blotterExcludedTypesProvider,
      IProtoBlotterExcludedTypesValidator protoBlotterExcludedTypesValidator)
    {
      _translatorsMap = translatorsMap;
      _loginableLinkedAccountRepository = loginableLinkedAccountRepository;
      _crossBrokerBlotterFilterTranslatorHelper = crossBrokerBlotterFilterTranslatorHelper;
      _blotterExcludedTypesProvider = blotterExcludedTypesProvider;
      _protoBlotterExcludedTypesValidator = protoBlotterExcludedTypesValidator;
    }

    /// <summary>
    /// updateNeeded comes only from the excluded-types validator; nothing else in this method
    /// changes it.
    /// </summary>
    public IBlotterFilter ToDomain(ProtoBlotterFilter protoFilter, out bool updateNeeded)
    {
      // A null proto filter is treated as an empty one, so the caller gets an empty domain filter
      // instead of an exception.
      protoFilter ??= new ProtoBlotterFilter();

      var excludedTypesList = _protoBlotterExcludedTypesValidator.CreateValidList(protoFilter.ExcludedTypes, out updateNeeded);

      var excludedTypes = _translatorsMap.ToDomainTypes(excludedTypesList).ToList();

      // Only accounts that exist in the repository survive here. A proto entry for an account that
      // is not linked is dropped from these lists but still kept in the plain lists below.
      var whiteListCIdAccounts = CreateCIdTraderAccounts(protoFilter.TradingAccountWhiteList);
      var blackListCIdAccounts = CreateCIdTraderAccounts(protoFilter.TradingAccountBlackList);

      var whiteListAccounts = protoFilter.TradingAccountWhiteList.Select(a => new BlotterFilterAccount(a.TraderLogin, a.BrokerName, a.Environment)).ToArray();
      var blackListAccounts = protoFilter.TradingAccountBlackList.Select(a => new BlotterFilterAccount(a.TraderLogin, a.BrokerName, a.Environment)).ToArray();

      // ToDictionary throws if the same broker name appears twice in the proto messages.
      var brokerMessages = protoFilter.BrokerMessage.ToDictionary(m => m.BrokerName, m => m.IsEnabled);

      var result = new BlotterFilter(excludedTypes,
        whiteListCIdAccounts, blackListCIdAccounts,
        whiteListAccounts, blackListAccounts,
        protoFilter.TradingCentralSymbols,
        protoFilter.AutochartistSymbols,
        protoFilter.Assets,
        brokerMessages);

      _logger.Info($"Translated domain filter: {result.FormatForLogs()}");

      return result;
    }

    public ProtoBlotterFilter ToProto(IBlotterFilter domainFilter)
    {
      _logger.Info($"Original domain filter: {domainFilter.FormatForLogs()}");

      // Union merges the user's exclusions with the provider's and drops repeats. The provider's
      // types are therefore always sent, even if the user never excluded them.
      var excludedTypes = domainFilter.ExcludedTypes.Union(_blotterExcludedTypesProvider.ExcludedTypes);

      var filteredItemsTypes = _translatorsMap.ToProtoTypes(excludedTypes);

      var blotterFilter = new ProtoBlotterFilter();

      blotterFilter.ExcludedTypes.AddRange(filteredItemsTypes);

      blotterFilter.AutochartistSymbols.AddRange(domainFilter.AutochartistAliases);
      blotterFilter.TradingCentralSymbols.AddRange(domainFilter.TradingCentralAliases);
      blotterFilter.Assets.AddRange(domainFilter.AssetNames);

      // The helper fills the proto repeated fields in place; nothing is returned.
      _crossBrokerBlotterFilterTranslatorHelper.TranslateBrokerMessagesToProto(blotterFilter.BrokerMessage, domainFilter.BrokerMessages);

      _crossBrokerBlotterFilterTranslatorHelper.TranslateTradingAccountsToProto(blotterFilter.TradingAccountWhiteList, domainFilter.EnabledAccounts,
        domainFilter.EnabledCIdTraderAccounts);
      _crossBrokerBlotterFilterTranslatorHelper.TranslateTradingAccountsToProto(blotterFilter.TradingAccountBlackList, domainFilter.DisabledAccounts,
        domainFilter.DisabledCIdTraderAccounts);

      // Accounts are deduplicated by the colon-joined key from GetDistinctFactor. For example, two
      // entries with login 123, broker B and environment E both give "123:B:E", so they count as
      // one.
      var distinctEnabledAccounts = blotterFilter.TradingAccountWhiteList.DistinctByObsolete(GetDistinctFactor).ToArray();

      // The list is rebuilt only when the count changed, that is, only when a duplicate was
      // actually removed.
      if (blotterFilter.TradingAccountWhiteList.Count != distinctEnabledAccounts.Length)
      {
        blotterFilter.TradingAccountWhiteList.Clear();
        blotterFilter.TradingAccountWhiteList.AddRange(distinctEnabledAccounts);
        _logger.DevError("CTXM-12037 ToProto: Duplicated accounts in whitelist detected. Fixed.");
      }

      var distinctDisabledAccounts = blotterFilter.TradingAccountBlackList.DistinctByObsolete(GetDistinctFactor).ToArray();

      if (blotterFilter.TradingAccountBlackList.Count != distinctDisabledAccounts.Length)
      {
        blotterFilter.TradingAccountBlackList.Clear();
        blotterFilter.TradingAccountBlackList.AddRange(distinctDisabledAccounts);
        _logger.DevError("CTXM-12037 ToProto: Duplicated accounts in blacklist detected. Fixed.");
      }

      return blotterFilter;
    }

    /// <summary>
    /// The result follows the repository's order, not the proto order. Each repository account is
    /// checked against every proto entry.
    /// </summary>
    private ICIdTraderAccount[] CreateCIdTraderAccounts(IEnumerable<ProtoBlotterTradingAccount> protoAccounts)
    {
      return _loginableLinkedAccountRepository.Accounts
        .Where(a => protoAccounts.Any(proto => IsSameAccount(proto, a)))
        .ToArray();
    }

    /// <summary>
    /// Login, broker name and environment must all be equal. A match on only one or two of them
    /// does not count.
    /// </summary>
    private static bool IsSameAccount(ProtoBlotterTradingAccount protoAccount, ICIdTraderAccount cIdTraderAccount)
    {
      return protoAccount.TraderLogin == cIdTraderAccount.TraderLogin && protoAccount.BrokerName == cIdTraderAccount.BrokerName &&
             protoAccount.Environment == cIdTraderAccount.Environment;
    }

    private static string GetDistinctFactor(ProtoBlotterTradingAccount protoBlotterTradingAccount)
    {
      return $"{protoBlotterTradingAccount.TraderLogin}:{protoBlotterTradingAccount.BrokerName}:{protoBlotterTradingAccount.Environment}";
    }
  }
}
