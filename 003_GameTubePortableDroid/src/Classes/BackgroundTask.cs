/*
 * Repeats PostData and then waits the configured REFRESH_BACKGROUND_SERVICE_MIN delay, until
 * either the caller's token or StopService cancels the wait.
 */
using System.Threading;
using System.Threading.Tasks;
using Android.Content;

namespace GameTubePortable.Droid.Classes
{
    public class BackgroundTask
    {
        private CancellationTokenSource _StopToken = new CancellationTokenSource();

        public async Task ExecutePost(CancellationToken _Token, Context _Context)
        {
            // Linking both tokens lets either one cancel Task.Delay. The resulting cancellation
            // exception is the loop's only exit.
            using (var _LinkedToken = CancellationTokenSource.CreateLinkedTokenSource(_Token, _StopToken.Token))
            {
                while (true)
                {
                    PostData(_Context);
                    await Task.Delay(GameTubeConfiguration.REFRESH_BACKGROUND_SERVICE_MIN, _LinkedToken.Token);
                }
            }
        }

        public void PostData(Context _Context)
        {
        }

        public void StopService()
        {
            // _StopToken is never recreated. Once it is stopped, a later ExecutePost on this
            // instance runs PostData once and then ends at its first delay.
            _StopToken.Cancel();
        }
    }
}
