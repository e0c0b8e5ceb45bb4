/*
 * Drives the referral deep-link handler and the create-referral service from one container, with a
 * stubbed connection that records the sent request and keeps its completion handler.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId;
using Mobile.Domain.Connection;
using Mobile.Domain.Persistence;
using Mobile.Infrastructure.DeepLinks;
using Mobile.Infrastructure.Partner;
using Mobile.Infrastructure.Server.Connections.CId;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// A referral link's trader is kept (one whose id is no number is not) and sent with the signed-in connection until the
/// server takes it.
/// </summary>
public class ReferralTests
{
	[Fact]
	public void A_referral_link_is_kept_and_sent_until_taken()
	{
		var container = new ExportContainer([typeof(ReferralDeeplinkHandler).Assembly, typeof(ICIdConnection).Assembly, typeof(Core.Tools.Cancellation.PublicCancellationToken).Assembly]);
		// Any of the resolved services that asks for this memento gets this one instance.
		container.RegisterInstance(new ReferralParametersMemento());
		container.RegisterInstance(Stub.Of<IPersistenceService>(("SaveMementoAsync", Task.CompletedTask)));
		var handler = container.Resolve<IReferralDeeplinkHandler>();
		var referral = container.Resolve<ICreateReferralService>();
		Action<OperationResultArgs> complete = null;
		ProtoCIDCreateReferralReq sent = null;
		var connection = Stub.Of<ICIdConnection>(("SendRequest", (Func<object[], object>)(args =>
		{
			sent = (ProtoCIDCreateReferralReq)args[0];
			return Stub.Of<IServerRequest>(("add_Complete", (Func<object[], object>)(a => complete = (Action<OperationResultArgs>)a[0])));
		})));

		// A referral id that is not a number is dropped, so nothing is left pending.
		handler.Handle("https://web.broker.example/?referralId=bob&referralPlantId=live");
		Assert.False(referral.HasPendingData);
		handler.Handle("https://web.broker.example/?referralId=1003&referralPlantId=live");
		// The kept trader id 1003 and the plant live are sent in a create-referral request.
		referral.SendRequest(connection);
		Assert.Equal(("live", "live", 1003L), (sent.IbEnvironmentName, sent.PlantId, sent.TraderId));
		// The pending data is cleared once the request completes with Ok.
		complete(new OperationResultArgs(OperationResult.Ok));
		Assert.False(referral.HasPendingData);
	}
}
