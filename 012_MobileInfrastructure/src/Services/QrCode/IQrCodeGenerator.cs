/*
 * Encodes a string as a QR image of the given width and height, returned as bytes.
 */
namespace Mobile.Infrastructure.Services.QrCode
{
    public interface IQrCodeGenerator
    {
        byte[] Generate(string data, int width, int height);
    }
}
