/*
 * Wraps bundle-reader operations. It opens algo file bytes with or without a key, then reads from
 * the opened reader its content without metadata, its framework family, its metadata as JSON text
 * and its algo type.
 */
using Core.AlgoFormat.Reader;
using Core.Domain.Primitives;
using System.Text;

namespace Mobile.Infrastructure.Algo.AlgoFileProcessing;

public interface IAlgoBundleReaderWrapper
{
	IBundleReader CreateBundleReaderWithoutKey(byte[] algoFileData);
	byte[] ReadContentWithoutMetadata(IBundleReader bundleReader);
	IBundleReader CreateBundleReaderWithKey(byte[] algoFileData, string key);
	TargetFrameworkFamily ExtractFrameworkFamily(IBundleReader bundleReader);
	string ExtractMetadataAsJsonString(IBundleReader bundleReader);
	string ExtractAlgoType(IBundleReader bundleReader);
}
