/*
 * Turns a blotter item that carries a balance-change execution event into a domain deposit item.
 * The base class casts the deserialized payload and calls TranslateAsync here. It resolves the
 * linked trader account from the payload's login, converts the delta and the resulting balance to
 * money using the payload's own precision, and converts the millisecond timestamp to a date. Items
 * without a deposit/withdraw section yield null.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.Common;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Blotter.Translators.Extensions;
using System;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Blotter.Translators
{
  public class BlotterDepositEventTranslator : BlotterPayloadTranslatorBase<ProtoCSBlotterExecutionEvent>
  {
    private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;

    /// <summary>
    /// Declares the pairing of the proto CsBalance item type with the domain Deposit type for this
    /// translator.
    /// </summary>
    public override ProtoBlotterItemType ProtoItemType { get; } = ProtoBlotterItemType.CsBalance;
    public override BlotterItemType[] DomainItemTypes { get; } = new[] { BlotterItemType.Deposit };

    public BlotterDepositEventTranslator(ILoginableLinkedAccountRepository cloudCredentialsRepository)
    {
      _loginableLinkedAccountRepository = cloudCredentialsRepository;
    }

    protected override async Task<IBlotterItem> TranslateAsync(ProtoBlotterItem protoBlotterItem, ProtoCSBlotterExecutionEvent protoPayload, IPublicCancellationToken cancellationToken)
    {
      var protoDepositWithdraw = protoPayload.DepositWithdraw;
      // A payload with no deposit/withdraw section returns null before the repository is queried
      // at all.
      if (protoDepositWithdraw == null) return null;

      // The account lookup is awaited before the item is built, and its result is passed into the
      // item exactly as returned.
      var cIdTraderAccount = await _loginableLinkedAccountRepository.GetTraderAccountAsync(protoPayload.TraderLogin, cancellationToken);
      // Delta and Balance both go through the same payload precision, so the change and the
      // balance after it share one scale.
      var deltaValue = protoDepositWithdraw.ToMoneyWithPrecision(protoDepositWithdraw.Delta);
      var balanceAfterDeposit = protoDepositWithdraw.ToMoneyWithPrecision(protoDepositWithdraw.Balance);

      // UtcItemTimestamp is read as Unix milliseconds.
      var date = UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp);
      return new DepositBlotterItem(protoBlotterItem.ItemId, date, protoBlotterItem.ItemType.ToString(),
        deltaValue, protoDepositWithdraw.ExternalNote, protoDepositWithdraw.BalanceHistoryId, balanceAfterDeposit, cIdTraderAccount);
    }
  }
}
