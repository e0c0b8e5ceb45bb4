/*
 * Gives the live-account creator a type of its own, apart from the demo one, while adding no
 * members to ICreateTraderAccountService.
 */
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Common.Extensions;
using Mobile.Domain.Account.Params;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Infrastructure.Server.CreateAccount.Factories;
using Mobile.Infrastructure.Server.Extensions;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.CreateAccount
{
    public interface ICreateLiveTraderAccountService : ICreateTraderAccountService
    {
    }
}
