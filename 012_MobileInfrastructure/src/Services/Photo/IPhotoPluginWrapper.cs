/*
 * Photo taking and picking with availability flags; Initialize yields a bool, and both actions
 * yield a disposable file wrapper.
 */
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Services.Photo
{
    public interface IPhotoPluginWrapper
    {
        bool IsTakePhotoAvailable { get; }
        bool IsPickPhotoAvailable { get; }

        Task<bool> Initialize();
        Task<IPhotoFileWrapper> TakePhotoAsync();
        Task<IPhotoFileWrapper> PickPhotoAsync();
    }
}
