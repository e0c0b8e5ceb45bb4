/*
 * Checks whether a file is an algo file and reads it into an AlgoFile.
 */
using Mobile.Domain.Services.Files;

namespace Mobile.Infrastructure.Algo.AlgoFileProcessing;

public interface IAlgoFileReader
{
	bool CheckIfAlgoFile(IFile algoFile);
	AlgoFile Read(IFile algoFile);
}
