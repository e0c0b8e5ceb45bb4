using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.Blotter
{
    /// <summary>
    /// Watches the blotter requests and keeps the code of the last error; null when there is none.
    /// </summary>
    public interface IBlotterErrorDaemon
    {
        IValueSource<int?> ErrorCodeValueSource { get; }
    }
}
