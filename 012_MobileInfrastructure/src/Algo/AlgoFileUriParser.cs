using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Chat.Attachments;
using Mobile.ViewModels.Apps.Algo;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.Algo;

/// <summary>
/// Opens an algo file that the app was started with: a content or file URI whose file the algo
/// file reader recognises. The file is sent to the server, and the back stack opens the algo app on
/// the algorithm the server returns.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAlgoFileUriParser))]
public class AlgoFileUriParser : IAlgoFileUriParser
{
    private readonly IAlgoFileService _algoFileService;
    private readonly Lazy<ISharedAttachmentReader> _fileReader;

    public AlgoFileUriParser(IAlgoFileService algoFileService, Lazy<ISharedAttachmentReader> fileReader)
    {
        _algoFileService = algoFileService;
        _fileReader = fileReader;
    }

    public async Task<(bool IsAlgoFileUri, IBackStackConfiguration? Result)> TryParseAsync(string link,
        IPublicCancellationToken cancellationToken)
    {
        // Only links to files are read; web and deep links are left to the other parsers.
        if (!Uri.TryCreate(link, UriKind.Absolute, out var uri) ||
            (uri.Scheme != "content" && uri.Scheme != Uri.UriSchemeFile))
        {
            return (false, null);
        }

        var file = _fileReader.Value.GetFile(link);
        if (file == null || file.IsMaxFileSizeExceeded || !_algoFileService.CheckIfAlgoFile(file))
        {
            return (false, null);
        }

        var algorithmId = await _algoFileService.RequestAlgorithmId(file, cancellationToken);

        return (true, algorithmId == null
            ? null
            : BackStackConfigurationFactory.AlgoApp.Create(new AlgoAppViewModelParameters(algorithmId)));
    }
}
