/*
 * Turns an uploaded file into an algorithm id on the social service. It waits for the AES key
 * provider, reads the file, and then looks for an existing algorithm whose title matches the file
 * name. If a match is found, it sends an update request; otherwise it sends a create request. Read
 * failures are turned into a warning through the delayed-dialog service, and the method then
 * returns null. Null is also returned on cancellation at any of the checks, or when the create or
 * update request fails. Otherwise the result is the algorithm id from the response.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.Social;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Algo;
using Mobile.Domain.Extensions;
using Mobile.Domain.Services.Files;
using Mobile.Infrastructure.Algo.AlgoFileProcessing;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.LocalizedStrings;

namespace Mobile.Infrastructure.Algo;

[Export(InstanceKind.Singleton, typeof(IAlgoFileService))]
public class AlgoFileService : IAlgoFileService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AlgoFileService));
    private readonly IAesKeyProvider _aesKeyProvider;
    private readonly IAlgoCrudRequester _algoCrudRequester;
    private readonly IAlgoFileDelayDialogIfNeededService _algoFileDelayDialogIfNeededService;
    private readonly IAlgoFileReader _algoFileReader;
    private readonly IAlgoFinder _algoFinder;

    public AlgoFileService(IAlgoFinder algoFinder, IAlgoFileReader algoFileReader,
        IAlgoCrudRequester algoCrudRequester, IAlgoFileDelayDialogIfNeededService algoFileDelayDialogIfNeededService,
        IAesKeyProvider aesKeyProvider)
    {
        _algoFinder = algoFinder;
        _algoFileReader = algoFileReader;
        _algoCrudRequester = algoCrudRequester;
        _algoFileDelayDialogIfNeededService = algoFileDelayDialogIfNeededService;
        _aesKeyProvider = aesKeyProvider;
    }

    public bool CheckIfAlgoFile(IFile algoFile)
        => _algoFileReader.CheckIfAlgoFile(algoFile);

    /// <summary>
    /// Cancellation is checked before each remote step rather than by throwing, so a cancelled call
    /// simply yields null.
    /// </summary>
    public async Task<long?> RequestAlgorithmId(IFile file, IPublicCancellationToken cancellationToken)
    {
        if (cancellationToken.IsCanceled)
            return null;

        await _aesKeyProvider.ReadyAsync(cancellationToken);
        AlgoFile? algoFile;
        try
        {
            algoFile = _algoFileReader.Read(file);
        }
        catch (UnsupportedAlgoFileException exception)
        {
            // If a dialog cannot be shown yet, this await completes as soon as the message is
            // cached. The method therefore returns without waiting for the user.
            await _algoFileDelayDialogIfNeededService.ShowMessageBoxAsync(
                MobileStrings.Warning,
                exception.Message,
                MobileStrings.OK);
            return null;
        }
        catch (AlgoFileHashSumException)
        {
            // Hash-sum failures show the generic contact-provider text, not the exception's own
            // message.
            await _algoFileDelayDialogIfNeededService.ShowMessageBoxAsync(
                MobileStrings.Warning,
                MobileStrings.AlgoFileCannotBeOpenedContactProvider, MobileStrings.OK);
            return null;
        }
        catch (AlgoFileReaderException exception)
        {
            // Only this generic reader failure is logged with the file name before the warning is
            // shown.
            _logger.Warn($"Failed to read algo file. Reason: {exception.Message}, file name: {file.Name}");
            await _algoFileDelayDialogIfNeededService.ShowMessageBoxAsync(
                MobileStrings.Warning,
                MobileStrings.AlgoFileCannotBeOpenedContactProvider, MobileStrings.OK);
            return null;
        }
        
        _logger.Info($"Algo file {file.Name} was read successfully");

        if (cancellationToken.IsCanceled)
            return null;
        ProtoSLUpdatableAlgoInfo? protoAlgoInfo =
            await _algoFinder.FindMatchingAlgorithmOnSocialOrReturnDefaultAsync(
                file.Name.Replace(".algo", ""), cancellationToken);

        if (cancellationToken.IsCanceled)
            return null;
        // No match means a new algorithm is created. A match is updated using its existing id and
        // type.
        var requestResult = protoAlgoInfo == null
            ? await _algoCrudRequester.SendCreateRequestAsync(algoFile, cancellationToken)
            : await _algoCrudRequester.SendUpdateRequestAsync(algoFile, protoAlgoInfo.AlgorithmId, protoAlgoInfo.Type, cancellationToken);

        if (!requestResult.Succeed)
        {
            _logger.Info($"Failed to send crud request for algo file {file.Name}. Reason: {requestResult.Error}");
            return null;
        }

        // On success the response is assumed to be present.
        return requestResult.Response!.AlgorithmId;
    }
}
