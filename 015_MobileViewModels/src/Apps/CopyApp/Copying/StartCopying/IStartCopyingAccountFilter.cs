/*
 * Declares the filter behind the start copying account selector: it tests single accounts and is
 * disposable.
 */
using System;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying
{
    public interface IStartCopyingAccountFilter : IDisposable, IRepositoryItemsFilter<ICIdTraderAccount>
    {
        bool MatchesTheFilter(ICIdTraderAccount account);
        /// <summary>
        /// Raised when the filter's result may have changed.
        /// </summary>
        event Action Changed;
    }
}
