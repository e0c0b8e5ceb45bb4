/*
 * Builds ThreadSafeField instances for a view model. Overloads without a value start the field at
 * default(T), and a null callback leaves the field without one.
 */
using Core.Tools.NotifyPropertyChanged;

namespace Core.Tools.Threading.SafeFields;

/// <summary>
/// Creates the thread-safe fields of a view model. onChanged runs after each change, on the thread
/// that set the value.
/// </summary>
public static class ThreadSafeFields
{
    public static IThreadSafeField<T> CreateMutable<T>(IViewModel owner) => new ThreadSafeField<T>(owner, default, null);

    public static IThreadSafeField<T> CreateMutable<T>(IViewModel owner, T defaultValue) => new ThreadSafeField<T>(owner, defaultValue, null);

    public static IThreadSafeField<T> CreateMutable<T>(IViewModel owner, Action<T> onChanged) => new ThreadSafeField<T>(owner, default, onChanged);

    /// <summary>
    /// A parameterless callback is wrapped so that it ignores the new value. A null callback stays
    /// null, so the field never holds a wrapper around a null delegate.
    /// </summary>
    public static IThreadSafeField<T> CreateMutable<T>(IViewModel owner, Action onChanged) =>
        new ThreadSafeField<T>(owner, default, onChanged == null ? null : _ => onChanged());

    public static IThreadSafeField<T> CreateMutable<T>(IViewModel owner, T initialValue, Action<T> onChanged) =>
        new ThreadSafeField<T>(owner, initialValue, onChanged);

    public static IThreadSafeField<T> CreateMutable<T>(IViewModel owner, T initialValue, Action onChanged) =>
        new ThreadSafeField<T>(owner, initialValue, onChanged == null ? null : _ => onChanged());
}
