namespace Core.Binding.Exceptions;

/// <summary>
/// A binding description or setup that cannot work, such as a missing target member.
/// </summary>
public class BindingCoreException : Exception
{
    public BindingCoreException(string message) : base(message)
    {
    }

    public BindingCoreException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
