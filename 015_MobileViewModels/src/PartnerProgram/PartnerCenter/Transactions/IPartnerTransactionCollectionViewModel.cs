/*
 * Transactions tab of the partner center. It reuses ITransactionViewModel from trade watch for its
 * items and reports loading through a loading status view model.
 */
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.TradeWatch.Transactions;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.Transactions
{
    public interface IPartnerTransactionCollectionViewModel : ITabViewModel, IDisposable
    {
        ILoadingStatusViewModel LoadingStatusViewModel { get; }
        IEnumerable<ITransactionViewModel> Transactions { get; }
    }
}
