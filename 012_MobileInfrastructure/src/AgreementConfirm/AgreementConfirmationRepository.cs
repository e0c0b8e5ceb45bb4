/*
 * Keeps the list of agreements the signed-in user still has to confirm, loaded from the CId server
 * each time the connection becomes ready, and sends confirmations back. A singular async operation
 * runs the load. Each Ready event first clears the cached list and the EULA flag so data from an
 * earlier connection is not reported, and NotReady drops IsReady until the next load succeeds.
 * Successful confirmations raise Confirmed so listeners can read the list again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.AgreementConfirmation;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.CId.Authentication;
using Mobile.Infrastructure.Extensions;

namespace Mobile.Infrastructure.AgreementConfirm;

[Export(InstanceKind.Shared, typeof(IAgreementConfirmationRepository))]
public sealed class AgreementConfirmationRepository : ReadyStatusProviderBase, IAgreementConfirmationRepository
{
	private readonly IBuildConfiguration _buildConfiguration;
	private readonly ICIdCommunicator _cIdCommunicator;
	private readonly ISingularAsyncOperation _singularAsyncOperation;
	private bool _isEulaConfirmed;
	private AgreementType[] _agreementsForConfirmation = Array.Empty<AgreementType>();

	public AgreementConfirmationRepository(ICIdCommunicator cIdCommunicator, ISingularAsyncOperationFactory singularAsyncOperationFactory, IBuildConfiguration buildConfiguration)
		: base(ThreadKind.BoundToMainThread)
	{
		_cIdCommunicator = cIdCommunicator;
		_buildConfiguration = buildConfiguration;
		_singularAsyncOperation = singularAsyncOperationFactory.Create("AgreementConfirmationRepository", LoadAgreementsForConfirmationIfNeeded);
		_cIdCommunicator.Ready += OnConnectionManagerReady;
		_cIdCommunicator.NotReady += OnConnectionManagerNotReady;
		// Handles a connection that was already ready before the subscription, since the Ready
		// event would not fire for it.
		if (_cIdCommunicator.IsReady)
		{
			_singularAsyncOperation.Start();
		}
	}

	public event Action Confirmed;

	public async Task ConfirmAgreementAsync(AgreementType agreementType, IPublicCancellationToken cancellationToken)
	{
		var request = new ProtoCIDSetAgreementConfirmationReq
		{
			AgreementType = agreementType.ToProto()
		};
		// With no ready connection the call returns without sending anything or raising Confirmed.
		if (!_cIdCommunicator.IsReady)
		{
			return;
		}

		var result = await _cIdCommunicator.SendRequestAsTask<ProtoCIDSetAgreementConfirmationRes>(request, cancellationToken);
		if (result.Succeed)
		{
			// Any successful confirmation sets this flag, whatever agreementType was sent, and
			// GetAgreementsForConfirmation then leaves Eula out until the next Ready event resets
			// it.
			_isEulaConfirmed = true;
			Confirmed.Raise();
		}
	}

	public IEnumerable<AgreementType> GetAgreementsForConfirmation()
	{
		if (!_isEulaConfirmed)
		{
			return _agreementsForConfirmation;
		}

		return _agreementsForConfirmation.Except(AgreementType.Eula);
	}

	private void OnConnectionManagerNotReady()
	{
		IsReady = false;
	}

	private void OnConnectionManagerReady()
	{
		_agreementsForConfirmation = Array.Empty<AgreementType>();
		_isEulaConfirmed = false;
		_singularAsyncOperation.Start();
	}

	private async Task LoadAgreementsForConfirmationIfNeeded(IPublicCancellationToken publicCancellationToken)
	{
		// When the build needs no confirmation, the repository stays not ready and no request is
		// sent; a failed request likewise leaves IsReady unchanged and the list empty.
		if (!_buildConfiguration.AgreementNeedConfirm)
		{
			IsReady = false;
			return;
		}

		var result = await _cIdCommunicator.SendRequestAsTask<ProtoCIDAgreementConfirmationListRes>(new ProtoCIDAgreementConfirmationListReq(), publicCancellationToken);
		if (result.Succeed)
		{
			_agreementsForConfirmation = result.Response.AgreementType.Select(a => a.ToDomain()).ToArray();
			IsReady = true;
		}
	}

	public void Dispose()
	{
		_cIdCommunicator.Ready -= OnConnectionManagerReady;
		_cIdCommunicator.NotReady -= OnConnectionManagerNotReady;
		_singularAsyncOperation.Dispose();
	}
}
