namespace Core.Tools.Exceptions;

/// <summary>
/// An input/output failure whose likely cause is a full disk, e.g. a folder that could not be
/// created. Callers catch it ahead of IOException to tell the user to free space.
/// </summary>
public class ProbablyDiskFullIOException : IOException
{
    public ProbablyDiskFullIOException()
        : base("The operation failed, probably because the disk is full.")
    {
    }

    public ProbablyDiskFullIOException(string message, Exception innerException = null)
        : base(message, innerException)
    {
    }
}
