/*
 * Fetches the current Firebase messaging token by bridging the Play services task callbacks into a
 * .NET Task. The task completes with the token, or with null on failure, cancellation or an
 * exception.
 */
using Android.Gms.Extensions;
using Core.Tools.Application.Instrumentation.Log;
using Firebase.Messaging;
using Mobile.Infrastructure.Pushes.Token;
using System;
using System.Threading.Tasks;

namespace Mobile.Droid.miriNex.Infrastructure.Pushes
{
    public class PushTokenSource : IPushTokenSource
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PushTokenSource));

        public Task<string?> GetTokenAsync()
        {
            var taskCompletionSource = new TaskCompletionSource<string?>();

            // The request runs on a thread-pool thread and the pending task is returned at once.
            // Completion comes from whichever listener or catch block fires.
            _ = Task.Run(async () =>
            {
                try
                {
                    // Awaiting the Play services task also raises its exceptions here. The catch
                    // blocks use TrySetResult because a failure listener may already have
                    // completed the task with null. The listeners themselves call SetResult.
                    await FirebaseMessaging.Instance.GetToken()
                        .AddOnSuccessListener(new OnSuccessListener(OnSuccessAction))
                        .AddOnFailureListener(new OnFailureListener(OnFailureAction))
                        .AddOnCanceledListener(new OnCancelledListener(OnCancelledAction));
                }
                catch (Java.IO.IOException e)
                {
                    _logger.Info(e);
                    taskCompletionSource.TrySetResult(null);
                }
                catch (Exception e)
                {
                    _logger.Info(e);
                    _logger.DevError("FirebaseMessaging error");
                    taskCompletionSource.TrySetResult(null);
                }
            });

            return taskCompletionSource.Task;

            void OnSuccessAction(string? token)
            {
                _logger.Info("FirebaseMessaging success");
                taskCompletionSource.SetResult(token);
            }

            void OnFailureAction(Java.Lang.Exception exception)
            {
                _logger.Info(exception);
                taskCompletionSource.SetResult(null);
            }

            void OnCancelledAction()
            {
                _logger.Info("FirebaseMessaging canceled");
                taskCompletionSource.SetResult(null);
            }
        }
    }
}
