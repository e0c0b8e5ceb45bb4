/*
 * Editable watchlist model that raises a notification only when a new name, symbol list or sort
 * order differs from the current one. NameChanged and SymbolsChangedEvent listeners receive the
 * Key, while SortOrderChanged carries no argument.
 */
using System.Linq;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Events;

namespace Mobile.Domain.CId.Watchlist;

public class DynamicWatchlistModel : IDynamicWatchlistModel
{
    private readonly Event<ISymbolsChangedEventListener> _symbolsChangedEvent = new();

    private string _name;
    private int _sortOrder;
    private string[] _symbols;

    public DynamicWatchlistModel(
        string key,
        long id,
        long version,
        string name,
        string brokerName,
        string[] symbols)
    {
        // Symbols must start non-null, because both its getter and its setter read _symbols.
        ArgumentNullException.ThrowIfNull(symbols);

        Key = key;
        Id = id;
        Version = version;
        _name = name;
        BrokerName = brokerName;
        _symbols = symbols;
    }

    public event Action<string>? NameChanged;

    public string Name
    {
        get => _name;
        set
        {
            if (_name == value)
            {
                return;
            }

            _name = value;
            NameChanged.Raise(Key);
        }
    }

    public string BrokerName { get; }

    public string[] Symbols
    {
        get => _symbols!;
        set
        {
            // Compares elements in order, so the same symbols in a new order count as a change. A
            // null value makes SequenceEqual throw.
            if (_symbols!.SequenceEqual(value))
            {
                return;
            }

            _symbols = value;
            _symbolsChangedEvent.ForEachListener(listener => listener.OnSymbolsChanged(Key));
        }
    }

    public IEvent<ISymbolsChangedEventListener> SymbolsChangedEvent => _symbolsChangedEvent;

    public event Action? SortOrderChanged;

    public int SortOrder
    {
        get => _sortOrder;
        set
        {
            if (_sortOrder == value)
            {
                return;
            }

            _sortOrder = value;
            SortOrderChanged.Raise();
        }
    }

    public bool IsEditable => true;

    public bool CanBeEditedOrDuplicated => true;

    public long Id { get; }

    /// <summary>
    /// Version can be set freely and raises no event.
    /// </summary>
    public long Version { get; set; }

    public string Key { get; }
}
