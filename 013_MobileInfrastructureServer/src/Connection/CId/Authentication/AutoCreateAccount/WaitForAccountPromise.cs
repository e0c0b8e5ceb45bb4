/*
 * Completes with the first loginable linked account, either at once if the repository already
 * holds one or as soon as its Accounts collection changes to contain one. The change handler is
 * attached for the promise's lifetime and removed after completion or on cancellation.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.CId.Account;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Account;
using System.Linq;
using System.Threading;
using Action = System.Action;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AutoCreateAccount;

[Export(InstanceKind.Transient, typeof(IWaitForAccountPromise))]
public class WaitForAccountPromise : Promise<Domain.Connection.AuthenticationActionResult>, IWaitForAccountPromise
{
  private readonly ILoginableLinkedAccountRepository _loginableLinkedAccountRepository;


  public WaitForAccountPromise(ILoginableLinkedAccountRepository cloudCredentialsRepository, CancellationToken cancellationToken) : base(cancellationToken)
  {
    ThreadAssert.IsMain();

    _loginableLinkedAccountRepository = cloudCredentialsRepository;

    // Subscribing before the immediate check means an account that already exists and one added
    // later are both caught.
    _loginableLinkedAccountRepository.Accounts.Changed += OnCredentialsChanged;

    OnCredentialsChanged();
  }

  private void OnCredentialsChanged()
  {
    // An empty collection leaves the promise pending until the next change.
    if (!_loginableLinkedAccountRepository.Accounts.Any())
    {
      return;
    }

    // Uses whichever account the collection yields first; other accounts are ignored.
    ICIdTraderAccount account = _loginableLinkedAccountRepository.Accounts.First();

    RaiseCompleted(new Domain.Connection.AuthenticationActionResult(account));

    // Detached after completing, so later changes cannot try to complete the promise again.
    _loginableLinkedAccountRepository.Accounts.Changed -= OnCredentialsChanged;
  }

  protected override void OnCancelled()
  {
    // Detaching on cancellation stops the repository from calling into a promise that is no longer
    // pending.
    _loginableLinkedAccountRepository.Accounts.Changed -= OnCredentialsChanged;

    base.OnCancelled();
  }
}
