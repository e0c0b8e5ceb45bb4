/*
 * Typed picker view model whose ResultTask yields the picker's DialogResult.
 */
using System.Threading.Tasks;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.PickerPage
{
    public interface IPickerViewModel<TResult> : IPickerViewModel
    {
        Task<DialogResult<TResult>> ResultTask { get; }
    }
}
