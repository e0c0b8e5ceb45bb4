namespace Core.Tools.Threading.SafeFields;

/// <summary>
/// A property's value computed by a function: it keeps its last computed value (or the initial one)
/// until Refresh computes it again, which raises the owner's PropertyChanged when the value changes.
/// </summary>
public interface ICalculatedField<T> : IDisposable
{
    T Value { get; }

    event Action Changed;

    T Get();

    void Refresh();
}
