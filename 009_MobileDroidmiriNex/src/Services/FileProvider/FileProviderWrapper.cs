/*
 * Turns a file path into a content URI string through the AndroidX FileProvider registered under
 * the app's package name followed by '.fileprovider'.
 */
using Android.App;
using AndroidX.Core.Content;
using Java.IO;
using Mobile.Droid.Infrastructure.Services.FileProvider;

namespace Mobile.Droid.miriNex.Services.FileProvider
{
    public class FileProviderWrapper : IFileProviderWrapper
    {
        public string GetUriForFile(string filePath)
        {
            var context = Android.App.Application.Context;
            // This authority must match the provider declared in the manifest; for package 'x.y'
            // it is 'x.y.fileprovider'.
            var androidManifestAuthority = $"{Application.Context.PackageName}.fileprovider";

            return AndroidX.Core.Content.FileProvider.GetUriForFile(context, androidManifestAuthority, new File(filePath)).ToString();
        }
    }
}
