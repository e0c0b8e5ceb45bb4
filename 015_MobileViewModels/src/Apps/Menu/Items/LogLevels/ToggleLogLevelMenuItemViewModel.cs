/*
 * Provides a test-tools item that switches the minimum log level between Info and Trace. Tapping
 * runs ToggleLogLevel, which sets the new level, mirrors it into the verbose logging flag and
 * refreshes the title. The title also refreshes whenever the log level service raises
 * MinimumLogLevelInvalidated, so a level changed elsewhere is reflected in the label. Dispose
 * detaches that handler and disposes the command.
 */
using Core.Binding;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Configuration;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Instrumentation;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Persistence;
using Mobile.ViewModels.TestTools;

namespace Mobile.ViewModels.Apps.Menu.Items.LogLevels
{
    [Export(InstanceKind.FixedPerScope, typeof(IToggleLogLevelMenuItemViewModel))]
    public class ToggleLogLevelMenuItemViewModel : ViewModel, IToggleLogLevelMenuItemViewModel, ITestToolsItemViewModel
    {
        private readonly IMinimumLogLevelService _minimumLogLevelService;
        private readonly ICalculatedField<string> _title;
        private readonly IVerboseLoggingService _verboseLoggingService;

        public ToggleLogLevelMenuItemViewModel(IMinimumLogLevelService minimumLogLevelService, 
            IVerboseLoggingService verboseLoggingService)
        {
            ThreadAssert.IsMain();

            
            _minimumLogLevelService = minimumLogLevelService;
            _verboseLoggingService = verboseLoggingService;
            _minimumLogLevelService.MinimumLogLevelInvalidated += MinimumLogLevelServiceOnMinimumLogLevelInvalidated;
            _title = CalculatedFields.CreateCalculatedField(this,
                nameof(Title),
                CalculateTitle
            );

            // The command is created directly rather than through the factory, and this class
            // disposes it in Dispose.
            Command = new MobileRelayCommand(ToggleLogLevel);
            
        }

        public string Title => _title.Value;
        public IMobileCommand Command { get; }
        public MenuIconType? IconType => MenuIconType.Edit;

        private void ToggleLogLevel()
        {
            // Any level below Info becomes Info, and Info or anything above it becomes Trace. So
            // Trace becomes Info, and Info becomes Trace.
            var newLogLevel = _minimumLogLevelService.MinimumLogLevel <
                              LogLevelEnum.Info
                ? LogLevelEnum.Info
                : LogLevelEnum.Trace;
            _minimumLogLevelService.SetMinimumLogLevel(newLogLevel);
            // Full logging is on only when the new level is Trace, so switching back to Info turns
            // it off.
            _verboseLoggingService.IsFullLogEnabled = newLogLevel == LogLevelEnum.Trace;
            // The title is recomputed against the level that was just set.
            _title.Refresh();
        }

        private void MinimumLogLevelServiceOnMinimumLogLevelInvalidated()
        {
            _title.Refresh();
        }

        private string CalculateTitle()
        {
            // The label names the level a tap will switch to, matching ToggleLogLevel's
            // comparison. At Info or above it reads "to Trace", otherwise "to Info".
            return _minimumLogLevelService.MinimumLogLevel >= LogLevelEnum.Info
                ? "Set Log Level to Trace"
                : "Set Log Level to Info";
        }

        public override void Dispose()
        {
            _minimumLogLevelService.MinimumLogLevelInvalidated -= MinimumLogLevelServiceOnMinimumLogLevelInvalidated;
            Command.Dispose();
            
            base.Dispose();
        }
    }
}
