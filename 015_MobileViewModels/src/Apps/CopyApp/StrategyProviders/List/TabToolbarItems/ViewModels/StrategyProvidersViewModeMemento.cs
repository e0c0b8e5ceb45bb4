/*
 * Stores whether strategy providers are shown as cards or as a list. The flag lives in a memento
 * that defaults to true, meaning cards. A ClassMap exposes UseCard to the mapper by name with
 * getter and setter lambdas. A singleton service reads and writes the flag through the memento and
 * raises UseCardChanged on each switch.
 */
using System;
using Core.Container;
using Core.Mapper.Configuration;
using Core.Tools.Extensions;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems.ViewModels;

public class StrategyProvidersViewModeMemento : IRootMemento
{
    /// <summary>
    /// True by default, so the cards layout is used until a value is switched or mapped in.
    /// </summary>
    public bool UseCard { get; set; } = true;
}

public class StrategyProvidersViewModeMementoMap : ClassMap<StrategyProvidersViewModeMemento>
{
    public StrategyProvidersViewModeMementoMap()
    {
        // Mapped under the property's own name, so renaming UseCard changes the mapped key.
        Map(nameof(StrategyProvidersViewModeMemento.UseCard),
            static memento => memento.UseCard,
            static (memento, value) => memento.UseCard = value);
    }
}

[Export(InstanceKind.Singleton, typeof(IStrategyProvidersViewModeService))]
public class StrategyProvidersViewModeService : IStrategyProvidersViewModeService
{
    private readonly StrategyProvidersViewModeMemento _memento;

    public StrategyProvidersViewModeService(StrategyProvidersViewModeMemento memento)
    {
        _memento = memento;
    }

    public event Action? UseCardChanged;

    /// <summary>
    /// Flips the stored flag; for example true becomes false, the memento is written and
    /// UseCardChanged fires.
    /// </summary>
    public void Switch()
    {
        UseCard = !UseCard;
    }

    public bool UseCard
    {
        get => _memento.UseCard;
        // Private, so Switch is the only way to change the mode from outside.
        private set
        {
            _memento.UseCard = value;

            UseCardChanged.Raise();
        }
    }
}
