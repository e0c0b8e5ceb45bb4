/*
 * Turns live account parameters into the protobuf create-account request. The inherited
 * CreateAccount then sends it and converts the reply. Unlike the demo request, this one sets no
 * deposit, is marked live, and carries the limited-risk flag and the access rights.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Account;
using Mobile.Domain.Account.Params;
using Mobile.Domain.CId.Authentication;
using Mobile.Infrastructure.Server.CreateAccount.Factories;
using Mobile.Infrastructure.Server.Extensions;
using Mobile.Infrastructure.Server.Translators;
using Core.Protobuf.Common.Extensions;

namespace Mobile.Infrastructure.Server.CreateAccount
{
    [Export(typeof(ICreateLiveTraderAccountService))]
    public class CreateLiveTraderAccountService : CreateTraderAccountService, ICreateLiveTraderAccountService
    {
        public CreateLiveTraderAccountService(ICIdMainConnectionManager cIdMainConnectionManager, ICIdTraderAccountTranslator traderAccountTranslator)
            : base(cIdMainConnectionManager, traderAccountTranslator)
        {
        }

        /// <summary>
        /// The cast expects CreateLiveAccountParameters, and any other subtype throws
        /// InvalidCastException. The access-rights mapping throws ArgumentOutOfRangeException for a
        /// value other than the four it knows. The leverage goes through a checked int cast, so an
        /// out-of-range value throws OverflowException.
        /// </summary>
        protected override ProtoCIDCreateTraderAccountReq CreateRequest(CreateAccountParameters accountParameters)
        {
            var createLiveAccountParameters = (CreateLiveAccountParameters)accountParameters;

            var request = new ProtoCIDCreateTraderAccountReq
            {
                BrokerName = accountParameters.BrokerName,
                PlantId = accountParameters.PlantId,
                Currency = accountParameters.Currency,
                LeverageInCents = checked((int)accountParameters.Leverage.ToProtoMoney()),
                AccountType = accountParameters.AccountArrangementType.ToProtoCH(),
                SwapFree = accountParameters.IsSwapFree,
                FrenchRisk = createLiveAccountParameters.IsLimitedRisk,
                AccessRights = createLiveAccountParameters.AccessRights.ToProtoCHAccessRights(),
                IsLive = true,
            };
           
            // When GroupId is null the field is left unset on the request, rather than being sent
            // as zero.
            if (accountParameters.GroupId.HasValue)
            {
                request.GroupId = accountParameters.GroupId.Value;
            }

            return request;
        }
    }
}
