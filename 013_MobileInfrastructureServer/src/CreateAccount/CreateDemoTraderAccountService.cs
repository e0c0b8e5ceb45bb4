/*
 * Turns demo account parameters into the protobuf create-account request. The inherited
 * CreateAccount in CreateTraderAccountService then sends that request and converts the reply. The
 * request differs from the live one: it carries a deposit, is marked not live, and has no risk or
 * access-rights fields.
 */
using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Account;
using Mobile.Domain.Account.Params;
using Mobile.Domain.CId.Authentication;
using Mobile.Infrastructure.Server.Extensions;
using Mobile.Infrastructure.Server.Translators;
using Core.Protobuf.Common.Extensions;

namespace Mobile.Infrastructure.Server.CreateAccount
{
    [Export(typeof(ICreateDemoTraderAccountService))]
    public class CreateDemoTraderAccountService : CreateTraderAccountService, ICreateDemoTraderAccountService
    {
        public CreateDemoTraderAccountService(ICIdMainConnectionManager cIdMainConnectionManager, ICIdTraderAccountTranslator traderAccountTranslator)
            : base(cIdMainConnectionManager, traderAccountTranslator)
        {
        }

        /// <summary>
        /// The cast expects CreateDemoAccountParameters. Passing any other subtype throws
        /// InvalidCastException before any request is sent.
        /// </summary>
        protected override ProtoCIDCreateTraderAccountReq CreateRequest(CreateAccountParameters accountParameters)
        {
            var createDemoAccountParameters = (CreateDemoAccountParameters)accountParameters;

            // The deposit is converted from decimal to double. The leverage from ToProtoMoney is
            // cast with checked, so a value outside the int range throws OverflowException instead
            // of wrapping.
            var request = new ProtoCIDCreateTraderAccountReq
            {
                BrokerName = accountParameters.BrokerName,
                PlantId = accountParameters.PlantId,
                DepositAmount = (double)createDemoAccountParameters.Deposit,
                Currency = accountParameters.Currency,
                LeverageInCents = checked((int)accountParameters.Leverage.ToProtoMoney()),
                AccountType = accountParameters.AccountArrangementType.ToProtoCH(),
                SwapFree = accountParameters.IsSwapFree,
                IsLive = false,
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
