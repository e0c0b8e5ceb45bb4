/*
 * General settings tab contract: a time zone offset chosen from offered offsets, a language chosen
 * from offered languages, spark chart settings held in their own view model, and display toggles
 * for chart side and status panel. It also exposes the app version, whether a newer version is
 * available along with that version and an update command, and the contact form command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Persistence;
using Mobile.ViewModels.Settings.ContactForm;
using Mobile.ViewModels.Settings.Language;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Navigation;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Settings
{
    public interface IGeneralSettingsTabViewModel : IViewModel, INotifyPropertyChanged, ITabViewModel, IDisposable
    {
        DateTime? UserTime { get; }
        ISparkChartSettingsViewModel SparkChartSettingsViewModel { get; }
        bool ShowChartAtTheLeftSide { get; set; }
        /// <summary>
        /// Lets callers tell the tab that the current culture changed; it returns nothing.
        /// </summary>
        void OnCurrentCultureChanged();
        string AnalyticScreenId { get; }
        IEnumerable<TimeSpan> TimezoneOffsets { get; }
        TimeSpan TimezoneOffset { get; set; }
        IEnumerable<ILanguageViewModel> Languages { get; }
        ILanguageViewModel SelectedLanguage { get; set; }
        bool ShowStatusPanel { get; set; }
        string Version { get; }
        /// <summary>
        /// Read with AvailableVersion and UpdateCommand to offer the update.
        /// </summary>
        bool IsNewVersionAvailable { get; }
        string AvailableVersion { get; }
        IMobileCommand UpdateCommand { get; }
        IContactFormCommand ContactFormCommand { get; }
        string Title { get; }
    }
}
