/*
 * One list option with a title and a disabled flag.
 */
namespace Mobile.ViewModels.Controls.ListOption;

public interface IListOptionViewModel : IDisposable
{
    string Title { get; }
    bool IsDisabled { get; }
}
