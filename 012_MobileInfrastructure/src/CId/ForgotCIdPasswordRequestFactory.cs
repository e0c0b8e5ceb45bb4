using System;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId;
using Mobile.Infrastructure.Server.Connection.CId.Authentication.Protobuf;

namespace Mobile.Infrastructure.CId
{
	[Export(typeof(IForgotCIdPasswordRequestFactory))]
	public sealed class ForgotCIdPasswordRequestFactory : IForgotCIdPasswordRequestFactory
	{
		private readonly IBuildConfiguration _buildConfiguration;
		private readonly IElronexRequestWithBrokerIdInitializationService _elronexRequestWithBrokerIdInitializationService;

		public ForgotCIdPasswordRequestFactory(IBuildConfiguration buildConfiguration, IElronexRequestWithBrokerIdInitializationService elronexRequestWithBrokerIdInitializationService)
		{
			_buildConfiguration = buildConfiguration;
			_elronexRequestWithBrokerIdInitializationService = elronexRequestWithBrokerIdInitializationService;
		}

		/// <summary>
		/// Returns one of two unrelated request types chosen by IsElronexBroker, so the result is
		/// typed as object. userName goes into Email for one and Username for the other.
		/// </summary>
		public Object Create(string userName)
		{
			if (!_buildConfiguration.IsElronexBroker)
			{
				return new ProtoCIDResetCtidPasswordReq
				{
					Email = userName,
					BrokerName = _buildConfiguration.OriginalImmutableSimplifiedName,
					RedirectAppName = "Mobile"
				};
			}

			var result = new ProtoCHElronexForgotCtidPasswordReq { Username = userName };
			// Broker-specific fields of the request are filled by the initialization service, not
			// by this factory.
			_elronexRequestWithBrokerIdInitializationService.Initialize(result);
			return result;
		}
	}
}
