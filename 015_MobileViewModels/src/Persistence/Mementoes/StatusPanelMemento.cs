/*
 * Root memento for the status panel setting, which defaults to shown whenever a new instance is
 * created.
 */
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes
{
    public class StatusPanelMemento : IRootMemento
    {
        public StatusPanelMemento()
        {
            ShowStatusPanelSetting = true;
        }

        public bool ShowStatusPanelSetting { get; set; }
    }
}
