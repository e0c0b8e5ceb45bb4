/*
 * Thin helpers over the Core.AlgoFormat bundle reader. They open algo file bytes with or without a
 * key and pull out the target framework family, the metadata as UTF-8 JSON, the first declared
 * type and the zip content. Legacy and Lz4 bundles count as outdated and get fixed answers instead
 * of reading Bundle.
 */
using System.IO;
using Core.AlgoFormat;
using Core.AlgoFormat.Bundle;
using Core.AlgoFormat.Compose;
using Core.AlgoFormat.Reader;
using Core.AlgoFormat.Serialization;
using Core.Container;
using Core.Domain.Primitives;
using System.Linq;
using System.Text;
using Mobile.Domain.Algo;

namespace Mobile.Infrastructure.Algo.AlgoFileProcessing;

[Export(InstanceKind.Shared, typeof(IAlgoBundleReaderWrapper))]
public class AlgoBundleReaderWrapper : IAlgoBundleReaderWrapper
{
	public IBundleReader CreateBundleReaderWithoutKey(byte[] algoFileData)
	{
		return new BundleReader(new MemoryStream(algoFileData), LegacyComposeOptions.Null);
	}

	public byte[] ReadContentWithoutMetadata(IBundleReader bundleReader)
	{
		using var memoryStream = new MemoryStream();
		// The zip content is copied into a fresh memory stream and returned as its own array.
		bundleReader.CopyZipTo(memoryStream);
		return memoryStream.ToArray();
	}

	public IBundleReader CreateBundleReaderWithKey(byte[] algoFileData, string key)
	{
		var memoryStream = new MemoryStream(algoFileData);
		return new BundleReader(key, memoryStream, LegacyComposeOptions.Null);
	}

	public TargetFrameworkFamily ExtractFrameworkFamily(IBundleReader bundleReader)
	{
		if (IsOutdatedAlgoFile(bundleReader))
		{
			return TargetFrameworkFamily.NetFramework; // For Algo files without bundle format, old algo files
		}

		return bundleReader.Bundle.TargetFramework.Family;
	}

	public string ExtractMetadataAsJsonString(IBundleReader bundleReader)
	{
		return Encoding.UTF8.GetString(MetaSerializer.Instance.SerializeToBytes(bundleReader.Bundle));
	}

	public string ExtractAlgoType(IBundleReader bundleReader)
	{
		if (IsOutdatedAlgoFile(bundleReader))
		{
			return string.Empty; // For Algo files without bundle format, old algo files
		}

		// An empty type list yields an empty string, which AlgoFileReader.ParseAlgoType rejects.
		return bundleReader.Bundle.Types.FirstOrDefault()?.ToString() ?? string.Empty;
	}

	private bool IsOutdatedAlgoFile(IBundleReader bundleReader)
	{
		return bundleReader.BundleFormat is BundleFormat.Legacy or BundleFormat.Lz4;
	}
}
