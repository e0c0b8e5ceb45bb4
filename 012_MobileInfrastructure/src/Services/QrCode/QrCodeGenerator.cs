/*
 * Renders a string as a QR code of the requested size with ZXing and returns the raw pixel buffer
 * rather than an encoded image file.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Infrastructure.Services.QrCode;
using ZXing;
using ZXing.QrCode;
using ZXing.Rendering;
namespace Mobile.Infrastructure.Services.QrCode;
[Export(typeof(IQrCodeGenerator))]
public class QrCodeGenerator:IQrCodeGenerator
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(QrCodeGenerator));

	public byte[] Generate(string data,int width,int height)
	{
		_logger.Info($"Generating QR code for {data} with width {width} and height {height}");
		var writer=new BarcodeWriterPixelData
				   {
					   Format=BarcodeFormat.QR_CODE,
					   Options=new QrCodeEncodingOptions
							   {
								   Height=height,
								   Width=width,

								   // important, otherwise there will be borders around QR code
								   Margin=0
							   }
				   };

		// The returned bytes only make sense with the same width and height the caller passed in.
		var pixelData=writer.Write(data);

		return pixelData.Pixels;
	}
}
