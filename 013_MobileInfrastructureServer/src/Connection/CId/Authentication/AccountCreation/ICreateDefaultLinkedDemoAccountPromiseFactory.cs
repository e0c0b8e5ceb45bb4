/*
 * Makes a new promise of an authentication action result on each call. The cancellation token is
 * supplied when the promise is created rather than afterwards.
 */
using System.Threading;
using Core.GuiSettings.Model.AccountCreation;
using Core.GuiSettings.Model;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Async;
using Mobile.Domain.Connection;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Parameters;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    public interface ICreateDefaultLinkedDemoAccountPromiseFactory
    {
        IPromise<AuthenticationActionResult> Create(CancellationToken cancellationToken);
    }
}
