/*
 * A photo with a name and an asynchronous read stream; the wrapper is disposable.
 */
using System.IO;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Services.Photo
{
    public interface IPhotoFileWrapper : System.IDisposable
    {
        string Name { get; }
        Task<Stream> OpenReadAsync();
    }
}
