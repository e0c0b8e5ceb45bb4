/*
 * Typed view over a settings storage that returns one section type and reflects the storage's
 * readiness. The Ready, NotReady and IsReadyChanged events are forwarded to the storage, so their
 * handlers attach to the storage itself. IsReadyChangedEvent is owned by this instance: it listens
 * to the storage and passes each change on to its own listeners with itself as the sender. Dispose
 * removes that listener from the storage.
 */
using Core.Container;
using Core.GuiSettings.Model;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories;

namespace Mobile.Domain.GuiSettings;

[Export(InstanceKind.Singleton, typeof(IGuiSettings<>))]
public class GuiSettings<TSection>: IGuiSettings<TSection>, IIsReadyChangedListener 
where TSection: ISettingsSection
{
    private readonly ICIdGuiSettingsStorage _guiSettingsStorage;

    private readonly Event<IIsReadyChangedListener> _isReadyChangedEvent;

    public GuiSettings(ICIdGuiSettingsStorage guiSettingsStorage)
    {
        _guiSettingsStorage = guiSettingsStorage;
        // This is created before registering with the storage because OnIsReadyChanged, which may
        // run during registration when fireNow is true, uses it.
        _isReadyChangedEvent = new Event<IIsReadyChangedListener>();

        _guiSettingsStorage.IsReadyChangedEvent.AddListener(this, fireNow: true);
    }

    /// <summary>
    /// Reading a section before the storage is ready throws InvalidOperationException instead of
    /// returning a partial section.
    /// </summary>
    public TSection Section =>  IsReady ? _guiSettingsStorage.GetSection<TSection>() 
        : throw new InvalidOperationException($"Section {typeof(TSection).Name} is not ready");

    public bool IsReady => _guiSettingsStorage.IsReady;

    public event Action IsReadyChanged
    {
        add => _guiSettingsStorage.IsReadyChanged += value;
        remove => _guiSettingsStorage.IsReadyChanged -= value;
    }

    public IEvent<IIsReadyChangedListener> IsReadyChangedEvent => _isReadyChangedEvent;


    public event Action Ready
    {
        add => _guiSettingsStorage.Ready += value;
        remove => _guiSettingsStorage.Ready -= value;
    }

    public event Action NotReady
    {
        add => _guiSettingsStorage.NotReady += value;
        remove => _guiSettingsStorage.NotReady -= value;
    }

    /// <summary>
    /// The storage passed in as sender is ignored, and listeners receive this wrapper instead.
    /// </summary>
    public void OnIsReadyChanged(IReadyStatusProvider sender) =>
        _isReadyChangedEvent.ForEachListener(l => l.OnIsReadyChanged(this));

    public void Dispose()
    {
        _guiSettingsStorage.IsReadyChangedEvent.RemoveListener(this);
    }
}
