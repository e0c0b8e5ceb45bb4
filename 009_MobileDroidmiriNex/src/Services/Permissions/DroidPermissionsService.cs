/*
 * Requests Android storage read and write permissions through MAUI permission types whose required
 * lists depend on the Android version. After the first denial of a check, the service returns
 * false for that check without asking again. Granted checks are requested again on every call. The
 * read list names READ_EXTERNAL_STORAGE before Tiramisu and media permissions from Tiramisu on,
 * while the write list is empty from Tiramisu on.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android;
using Java.Lang;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Infrastructure.AttributeBasedRegistration;
using Mobile.Infrastructure.Services;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Language;
using OS=Android.OS;

namespace Mobile.Droid.miriNex.Services.Permissions
{
    [PerApp]
    public class DroidPermissionsService : AppPermissionsService
    {
        #region Variables

        /// <summary>
        /// _storageWriteCheckCount is raised and read only by CheckStorageReadAsync, and
        /// _storageReadCheckCount only by CheckStorageWriteAsync. Neither is ever reset, so a
        /// denial lasts for the lifetime of this service.
        /// </summary>
        private int _storageWriteCheckCount;
        private int _storageReadCheckCount;

        #endregion


        #region Constructors

        public DroidPermissionsService(Lazy<IDialogService> dialogServiceLazy)
            : base(dialogServiceLazy)
        {
        }

        #endregion

        protected override async Task<bool> CheckStorageWriteAsync()
        {
            // A single denied write request is enough to return false here from then on without
            // requesting again.
            if (_storageReadCheckCount >= 1)
            {
                return false;
            }

            var storageResult = await RequestAsync<WriteStoragePermissions>();
            if (!storageResult)
            {
                _storageReadCheckCount++;
            }

            return storageResult;
        }

        protected override async Task<bool> CheckStorageReadAsync()
        {
            if (_storageWriteCheckCount >= 1)
            {
                return false;
            }

            var storageResult = await RequestAsync<ReadStoragePermissions>();
            if (!storageResult)
            {
                _storageWriteCheckCount++;
            }

            return storageResult;
        }

    }

    public class ReadStoragePermissions : global::Microsoft.Maui.ApplicationModel.Permissions.BasePlatformPermission
    {
        public override (string androidPermission, bool isRuntime)[] RequiredPermissions
        {
            get
            {
                var permissions = new List<(string androidPermission, bool isRuntime)>();

                if (OS.Build.VERSION.SdkInt < OS.BuildVersionCodes.Tiramisu)
                {
                    permissions.Add((Manifest.Permission.ReadExternalStorage, true));
                }
                else
                {
                    // From Tiramisu, the broad storage permission is replaced by separate image
                    // and video permissions, and from UpsideDownCake the user-selected visual
                    // media permission is added as well.
                    permissions.Add((Manifest.Permission.ReadMediaImages, true));
                    permissions.Add((Manifest.Permission.ReadMediaVideo, true));

                    if (OS.Build.VERSION.SdkInt >= OS.BuildVersionCodes.UpsideDownCake)
                    {
                        permissions.Add((Manifest.Permission.ReadMediaVisualUserSelected, true));
                    }
                }

                return permissions.ToArray();
            }
        }
    }

    public class WriteStoragePermissions : global::Microsoft.Maui.ApplicationModel.Permissions.BasePlatformPermission
    {
        public override (string androidPermission, bool isRuntime)[] RequiredPermissions
        {
            get
            {
                var permissions = new List<(string androidPermission, bool isRuntime)>();

                // From Tiramisu on, this returns an empty array, so no write permission is named.
                if (OS.Build.VERSION.SdkInt < OS.BuildVersionCodes.Tiramisu)
                {
                    permissions.Add((Manifest.Permission.WriteExternalStorage, true));
                }

                return permissions.ToArray();
            }
        }
    }
}
