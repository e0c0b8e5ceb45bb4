using System.Threading.Tasks;
using Android;
using Android.Content.PM;
using Microsoft.Maui.ApplicationModel;
using Application = Android.App.Application;

namespace Mobile.Droid.miriNex.Infrastructure.ThirdPartyAuthentication.Google
{
    /// <summary>
    /// The GET_ACCOUNTS permission, which the account manager needs for auth tokens before Android 6
    /// (API 23). Before API 23 permissions are granted at install, so it is never asked for at run time.
    /// </summary>
    public class GetAccountsAndroidPermission : Permissions.BasePermission
    {
        public override Task<PermissionStatus> CheckStatusAsync()
            => Task.FromResult(Application.Context.CheckSelfPermission(Manifest.Permission.GetAccounts) == Permission.Granted
                ? PermissionStatus.Granted
                : PermissionStatus.Denied);

        public override Task<PermissionStatus> RequestAsync() => CheckStatusAsync();

        public override void EnsureDeclared()
        {
        }

        public override bool ShouldShowRationale() => false;
    }
}
