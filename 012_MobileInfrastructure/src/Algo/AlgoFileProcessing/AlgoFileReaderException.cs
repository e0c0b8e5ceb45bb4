/*
 * Three exception types that only carry a message; AlgoFileReader throws the first two when an
 * algo type or target framework is rejected.
 */
using System;

namespace Mobile.Infrastructure.Algo.AlgoFileProcessing;

public class AlgoFileReaderException : Exception
{
	public AlgoFileReaderException(string message)
		: base(message)
	{
	}
}

public class UnsupportedAlgoFileException : Exception
{
	public UnsupportedAlgoFileException(string message)
		: base(message)
	{
	}
}

public class AlgoFileHashSumException : Exception
{
	public AlgoFileHashSumException(string message)
		: base(message)
	{
	}
}
