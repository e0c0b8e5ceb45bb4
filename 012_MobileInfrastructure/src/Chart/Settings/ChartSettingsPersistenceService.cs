/*
 * Holds the chart options, magnet type, last used workspace and local chart ids of the current
 * user in a per-user memento given to the base class. Every setter follows one order: return when
 * the value is unchanged, write the memento, ask the persistence service to save it, then raise
 * the matching event. Handlers therefore already read the new value. When the base class moves to
 * another user's memento, all three events are raised and nothing is saved.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Connection;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Persistence;
using Mobile.Domain.Persistence.Initialization;
using Mobile.Infrastructure.Persistence;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.Infrastructure.Chart.Settings
{
    /// <summary>
    /// The chart settings of the logged-in user, kept in that user's memento and saved on every change.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IChartSettingsPersistenceService))]
    public sealed class ChartSettingsPersistenceService : PerCtidPersistenceServiceBase<ChartSettingsServiceMemento>, IChartSettingsPersistenceService
    {
        private readonly IPersistenceService _persistenceService;

        public ChartSettingsPersistenceService(ChartSettingsServicePerCtidMemento chartSettingsPerCtidMemento,
            ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider, IMementoFactory mementoFactory,
            IPersistenceService persistenceService)
            : base(chartSettingsPerCtidMemento, cIdMainConnectionStatusProvider, mementoFactory)
        {
            _persistenceService = persistenceService;
        }

        public ChartOption Options
        {
            get => MementoForCurrentUser.Options;
            set
            {
                if (MementoForCurrentUser.Options == value)
                {
                    return;
                }

                MementoForCurrentUser.Options = value;
                Save();
                OptionsUpdated.Raise();
            }
        }

        public MagnetType MagnetType
        {
            get => MementoForCurrentUser.MagnetType;
            set
            {
                if (MementoForCurrentUser.MagnetType == value)
                {
                    return;
                }

                MementoForCurrentUser.MagnetType = value;
                Save();
                MagnetTypeUpdated.Raise();
            }
        }

        public string? LastUsedWorkspace
        {
            get => MementoForCurrentUser.LastUsedWorkspace;
            set
            {
                if (MementoForCurrentUser.LastUsedWorkspace == value)
                {
                    return;
                }

                // A null workspace is stored as an empty string, so the getter returns the empty
                // string after that. The workspace repository reads an empty value as having no
                // last workspace.
                MementoForCurrentUser.LastUsedWorkspace = value ?? string.Empty;
                Save();
                LastUsedWorkspaceUpdated.Raise();
            }
        }

        /// <summary>
        /// Returns the memento's own dictionary. Changes a caller makes to it go through no setter
        /// here, so this class neither saves nor announces them.
        /// </summary>
        public Dictionary<string, long> LocalCharts => MementoForCurrentUser.LocalCharts;

        public event Action? OptionsUpdated;
        public event Action? MagnetTypeUpdated;
        public event Action? LastUsedWorkspaceUpdated;

        protected override void OnMementoForCurrentUserChanged()
        {
            // Another user's settings: every value may have changed.
            OptionsUpdated.Raise();
            MagnetTypeUpdated.Raise();
            LastUsedWorkspaceUpdated.Raise();
        }

        private void Save()
        {
            // The returned task is not awaited, so the setter returns and raises its event before
            // the save has finished.
            _persistenceService.SaveMementoByTypeAsync(typeof(ChartSettingsServicePerCtidMemento));
        }
    }
}
