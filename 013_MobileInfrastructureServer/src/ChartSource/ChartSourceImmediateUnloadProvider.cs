/*
 * Holds one shared flag and raises Updated only when an assignment changes its value; assigning
 * the current value does nothing.
 */
using Core.Container;
using Mobile.Domain.ChartSource;

namespace Mobile.Infrastructure.Server.ChartSource
{
    [Export(typeof(IChartSourceImmediateUnloadProvider))]
    public sealed class ChartSourceImmediateUnloadProvider : IChartSourceImmediateUnloadProvider
    {
        private bool _unloadImmediate;

        public event Action? Updated;

        public bool UnloadImmediate
        {
            get => _unloadImmediate;
            set
            {
                if (value == _unloadImmediate)
                {
                    return;
                }

                _unloadImmediate = value;
                Updated?.Invoke();
            }
        }
    }
}
