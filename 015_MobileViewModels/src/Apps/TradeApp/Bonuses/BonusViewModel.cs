using System;
using Core.Container;
using Mobile.Domain.Bonuses;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.TradeApp.Bonuses
{
    /// <summary>
    /// One bonus transaction of the bonuses list. Date is the transaction time in the user's time
    /// offset, and follows changes of that offset; Value is the amount credited (negative: taken back).
    /// </summary>
    [Export(InstanceKind.PerDependency, typeof(IBonusViewModel))]
    public class BonusViewModel : ViewModel, IBonusViewModel
    {
        public BonusViewModel(IBonusTransaction bonusTransaction, IUserOffsetTimeValueSourceFactory userOffsetTimeValueSourceFactory)
        {
            Date = userOffsetTimeValueSourceFactory.CreateViewModel(bonusTransaction.DateTime);
            Value = bonusTransaction.Value;
        }

        public IThreadSafeValueSourceViewModel<DateTime?> Date { get; }

        public decimal Value { get; }

        public override void Dispose()
        {
            Date.Dispose();
            base.Dispose();
        }
    }
}
