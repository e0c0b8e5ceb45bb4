/*
 * Root memento that persists a pips value for a protection view model.
 */
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes
{
    public interface IProtectionViewModelMemento: IRootMemento
    {
        decimal Pips { get; set; }
    }
}
