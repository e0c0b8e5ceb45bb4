/*
 * Reads a file name's extension without its dot and decides whether the file is an image by
 * checking that extension against a fixed list.
 */
using System.IO;
using System.Linq;

namespace Mobile.ViewModels.Extensions
{
    public static class FileNameExtensions
    {
        private static readonly string[] _imageExtensions = { "png", "jpeg", "jpg", "jpe", "gif", "bmp" };

        public static string GetExtensionWithoutDot(this string fileName)
        {
            return Path.GetExtension(fileName).Replace(".", string.Empty);
        }

        public static bool IsImage(this string fileName)
        {
            // The extension is lowercased first, so "photo.JPG" matches "jpg".
            string fileExtension = fileName.GetExtensionWithoutDot().ToLower();
            return _imageExtensions.Contains(fileExtension);
        }
    }
}
