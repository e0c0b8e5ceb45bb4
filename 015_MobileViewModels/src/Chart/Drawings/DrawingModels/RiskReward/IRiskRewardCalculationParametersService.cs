using Mobile.Domain.Symbols.Exchangers.Defer;
using System;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward
{
    public interface IRiskRewardCalculationParametersService : IDisposable
    {
        void OnDeferExchangerChanged(IDeferExchanger deferExchanger);
    }
}
