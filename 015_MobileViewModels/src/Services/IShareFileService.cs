/*
 * Shares a file, given its name, asynchronously.
 */
using System.Threading.Tasks;

namespace Mobile.ViewModels.Services
{
    public interface IShareFileService
    {
        Task Share(string fileName);
    }
}
