/*
 * Validates uploaded algo files and turns them into AlgoFile records. CheckIfAlgoFile only probes
 * the bundle format. Read opens a validated reader, rejects .NET Framework targets, and then
 * collects the metadata, type, checksum, code name and encryption state through the wrapper.
 */
using System;
using Core.Container;
using Core.Domain.Primitives;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Algo;
using Mobile.Domain.Services.Files;
using Mobile.LocalizedStrings;

namespace Mobile.Infrastructure.Algo.AlgoFileProcessing;

[Export(InstanceKind.Shared, typeof(IAlgoFileReader))]
public class AlgoFileReader : IAlgoFileReader
{
    private readonly IAlgoBundleReaderCreator _algoBundleReaderCreator;
    private readonly IAlgoBundleReaderWrapper _algoBundleReaderWrapper;
    private readonly ILogger _logger = LoggerFactory.GetClassLogger("AlgoFileReader");

    public AlgoFileReader(IAlgoBundleReaderWrapper algoBundleReaderWrapper, IAlgoBundleReaderCreator algoBundleReaderCreator)
    {
        _algoBundleReaderWrapper = algoBundleReaderWrapper;
        _algoBundleReaderCreator = algoBundleReaderCreator;
    }

	public bool CheckIfAlgoFile(IFile algoFile)
	{
		using var bundleReader = _algoBundleReaderWrapper.CreateBundleReaderWithoutKey(algoFile.Data);

		try
		{
			// Read only to trigger format parsing: a FormatException means the data is not an algo
			// file, while other exception types are not caught here.
			_ = bundleReader.BundleFormat;
		}
		catch (FormatException e)
		{
			_logger.Info($"File is not algo file. {e.Message}");
			return false;
		}

		return true;
	}

    public AlgoFile Read(IFile algoFile)
    {
        using var bundleReader = _algoBundleReaderCreator.CreateValidBundleReader(algoFile.Data, out string fileCheckSum, out EncryptedWith isEncryptedWith);

		try
		{
            var frameworkFamily = _algoBundleReaderWrapper.ExtractFrameworkFamily(bundleReader);
            // Legacy and Lz4 bundles also report NetFramework, so outdated files are rejected
            // here, before ExtractAlgoType would return an empty type.
            if (frameworkFamily == TargetFrameworkFamily.NetFramework)
            {
				throw new UnsupportedAlgoFileException(MobileStrings.DotNetFourFilesCannotBeUploadedtoCloud);
			}
		}
		catch (NotSupportedException)
		{
			throw new UnsupportedAlgoFileException(MobileStrings.DotNetFourFilesCannotBeUploadedtoCloud);
		}

        var metadataAsJsonString = _algoBundleReaderWrapper.ExtractMetadataAsJsonString(bundleReader);
		var algoType = ParseAlgoType(_algoBundleReaderWrapper.ExtractAlgoType(bundleReader));
		// Every ".algo" occurrence is removed, case-sensitively: "Trend.algo" gives "Trend", while
		// "Trend.ALGO" is kept whole.
		string code = algoFile.Name.Replace(".algo", string.Empty);
		byte[] algoBundle = algoFile.Data;
		bool isEncrypted = isEncryptedWith == EncryptedWith.AnonymousRsa;
		return new AlgoFile(code, metadataAsJsonString, fileCheckSum, algoType, algoBundle, isEncrypted);
	}

	private static AlgoType ParseAlgoType(string type)
	{
		// Checked in this order, so a type text containing both "Robot" and "Indicator" becomes
		// Robot.
		if (type.Contains("Robot"))
		{
			return AlgoType.Robot;
		}
		else if (type.Contains("Indicator"))
		{
			return AlgoType.Indicator;
		}
		else if (type.Contains("Plugin"))
		{
			return AlgoType.Plugin;
		}

		throw new AlgoFileReaderException("Invalid algo type");
	}
}
