/*
 * Resizes an image byte array and re-encodes it as JPEG on the thread pool. CompressAsync queues
 * CompressInternal, which decodes the bytes, computes a target size, scales, compresses at the
 * requested quality and returns the new bytes. The target size either multiplies both sides by a
 * ratio or fits the longer side to a fixed bound. A null result comes back when the bytes cannot
 * be decoded or scaling yields no bitmap. Bitmaps are recycled explicitly once they are no longer
 * needed.
 */
using Android.Graphics;
using Mobile.Domain.Chat.Attachments;
using System.IO;
using System.Threading.Tasks;
using Core.Tools.Tasks;

namespace Mobile.Droid.miriNex.Infrastructure.Chat
{
    public class DroidCompressImageService : ICompressImageService
    {
        private readonly ITaskFactory _taskFactory;
        private readonly ITaskSchedulersProvider _taskSchedulersProvider;

        public DroidCompressImageService(ITaskFactory taskFactory, ITaskSchedulersProvider taskSchedulersProvider)
        {
            _taskFactory = taskFactory;
            _taskSchedulersProvider = taskSchedulersProvider;
        }

        public Task<byte[]> CompressAsync(byte[] content, CompressImageOptions compressOptions)
        {
            // Runs on the thread-pool scheduler with no cancellation.
            return _taskFactory.StartNew(() => CompressInternal(content, compressOptions), System.Threading.CancellationToken.None, _taskSchedulersProvider.ThreadPool);
        }

        private static byte[] CompressInternal(byte[] content, CompressImageOptions compressOptions)
        {
            using BitmapFactory.Options options = new BitmapFactory.Options();
            options.InPurgeable = true;

            using Bitmap? originalImage = BitmapFactory.DecodeByteArray(content, 0, content.Length, options);
            // Undecodable content ends here with a null result.
            if (originalImage == null)
                return null;

            (float scaledWidth, float scaledHeight) = CalculateScaledDimensions(originalImage, compressOptions);

            using Bitmap? scaledImage = Bitmap.CreateScaledBitmap(originalImage, (int)scaledWidth, (int)scaledHeight, true);

            // CreateScaledBitmap may return the source bitmap itself when the size is unchanged,
            // so the original is recycled only when a distinct bitmap came back.
            if (!ReferenceEquals(scaledImage, originalImage))
                originalImage.Recycle();

            if (scaledImage == null)
                return null;

            using MemoryStream stream = new MemoryStream();

            scaledImage.Compress(Bitmap.CompressFormat.Jpeg, compressOptions.Quality, stream);
            scaledImage.Recycle();

            return stream.ToArray();
        }

        private static (float ScaledWidth, float ScaledHeight) CalculateScaledDimensions(Bitmap originalImage, CompressImageOptions compressOptions)
        {
            // Every scale type other than Ratio uses the fixed-size bounds.
            if (compressOptions.ScaleType != ImageScaleType.Ratio)
                return CalculateScaledDimensionsForFixedSizeMode(originalImage, compressOptions.Width, compressOptions.Height);

            // Only the Ratio scale type reaches this line.
            return CalculateScaledDimensionsForRatioMode(originalImage, compressOptions.Ratio);
        }

        private static (float ScaledWidth, float ScaledHeight) CalculateScaledDimensionsForRatioMode(Bitmap originalImage, float ratio)
        {
            // Example: 1000×800 with ratio 0.5 gives 500×400.
            float scaledWidth = originalImage.Width * ratio;
            float scaledHeight = originalImage.Height * ratio;

            return (scaledWidth, scaledHeight);
        }

        private static (float ScaledWidth, float ScaledHeight) CalculateScaledDimensionsForFixedSizeMode(Bitmap originalImage, int maxWidth, int maxHeight)
        {
            float scaledWidth;
            float scaledHeight;

            int originalWidth = originalImage.Width;
            int originalHeight = originalImage.Height;

            //calculate the scale based on which side of the image exceeds limits
            if (originalHeight > originalWidth)
            {
                //portrait
                scaledHeight = maxHeight;
                float scale = originalHeight / (float)maxHeight;
                scaledWidth = originalWidth / scale;
            }
            else
            {
                //landscape or square
                scaledWidth = maxWidth;
                // Example: landscape 1600×900 with an 800 width bound gives scale 2, so 800×450; a
                // square image also takes this branch.
                float scale = originalWidth / (float)maxWidth;
                scaledHeight = originalHeight / scale;
            }

            return (scaledWidth, scaledHeight);
        }
    }
}
