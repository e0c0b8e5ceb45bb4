/*
 * Saves string data as a CSV file named fileName and opens it, asynchronously.
 */
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Services
{
    public interface ISaveStringAsCsvFile
    {
        Task SaveAndOpen(string data, string fileName);
    }
}
