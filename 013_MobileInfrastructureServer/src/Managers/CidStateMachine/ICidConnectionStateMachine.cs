/*
 * Declares an empty interface for the Cid connection state machine; implementers owe no members.
 */
using System;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Repositories.Account;
using Mobile.Infrastructure.Server.Managers.CidStateMachine.States;

namespace Mobile.Infrastructure.Server.Managers.CidStateMachine
{
    public interface ICidConnectionStateMachine
    {
    }
}
