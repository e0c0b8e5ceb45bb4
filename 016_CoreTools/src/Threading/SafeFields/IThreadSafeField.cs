using System.Runtime.CompilerServices;

namespace Core.Tools.Threading.SafeFields;

/// <summary>
/// A property's value that can be read and written from any thread. Set raises the owner's
/// PropertyChanged for the property (the calling property's name by default), then Changed, only
/// when the value changes.
/// </summary>
public interface IThreadSafeField<T> : IDisposable
{
    T Value { get; set; }

    event Action Changed;

    T Get();

    void Set(T value, [CallerMemberName] string propertyName = null);
}
