/*
 * Write side of the copy active flag, which can also be read.
 */
namespace Mobile.Domain.Copy
{
    public interface ICopyActiveStatusChanger
    {
        bool IsActive { get; set; }
    }
}
