using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Algo;

public interface IAlgoFileUriParser
{
    /// <summary>
    /// IsAlgoFileUri tells whether the link names an algo file. Result is the back stack that opens
    /// the algorithm, or null when the file was recognised but gave no algorithm.
    /// </summary>
    Task<(bool IsAlgoFileUri, IBackStackConfiguration? Result)> TryParseAsync(string link,
        IPublicCancellationToken cancellationToken);
}
