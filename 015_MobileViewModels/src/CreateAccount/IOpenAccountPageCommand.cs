/*
 * Contract that requires only disposal and declares no members beyond IDisposable.
 */
using System.Collections.Generic;

namespace Mobile.ViewModels.CreateAccount
{
    public interface IOpenAccountPageCommand : IDisposable
    {
    }
}
