/*
 * Supplies a panel title whose title text is empty and whose values are built once from the panel
 * context by the snapshot values factory, alongside the chart's UI-thread colors; disposing it
 * passes those values to the disposal helper.
 */
using System.ComponentModel;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Instrumentation.ThreadZone;

namespace Mobile.ViewModels.Chart.Panels.Title {
    [UIThreadZone]
    [Export(InstanceKind.Single, typeof(ISpotPricesTitleViewModel))]
    public class SpotPricesTitleViewModel : ISpotPricesTitleViewModel {

        #region Constructor

        public SpotPricesTitleViewModel(
            IPanelContext panelContext,
            IMarketSnapshotValuesFactory marketSnapshotValuesFactory
        ) {
            // Construction is expected on the UI thread, matching the class's thread-zone
            // attribute.
            ThreadAssert.IsUI();

            ColorsViewModel = panelContext.ChartContext.ColorsViewModel;
            // ToArray creates the values once, so Values always returns the same instances that
            // Dispose later hands to the disposal helper.
            Values = marketSnapshotValuesFactory.Create(panelContext).ToArray();
        }

        #endregion // Constructor

        #region IPanelTitleViewModel

        public string Title => "";
        public IPanelValueViewModel[] Values { get; }

        #endregion // IPanelTitleViewModel

        #region IChartColorsForUIThreadOwner

        public IChartColorsForUIThreadViewModel ColorsViewModel { get; }

        #endregion // IChartColorsForUIThreadOwner

        #region IDisposable

        public event PropertyChangedEventHandler? PropertyChanged;

        public void Dispose() {
            Values.DisposeAllDisposable();
        }

        #endregion // IDisposable
    }
}
