/*
 * Fetches the Xbox One Gold games list asynchronously through an XboxLiveManager and passes a
 * non-null result to subscribers of Delegate_Notify_GoldGames_Updated. Initialize starts the fetch
 * and Destroy calls Cancel(false) on the same manager, so subscribers need to attach before
 * Initialize is called.
 */
using GameTubePortable.Models;
using GameTubePortable.XboxLive;
using System.Threading.Tasks;

namespace GameTubePortable.ViewModels
{
    public class GoldGamesViewModel
    {
        //events
        public event Notify_GoldGamesUpdated Delegate_Notify_GoldGames_Updated;

        //private
        private static readonly GoldGamesViewModel _Instance = new GoldGamesViewModel();
        private XboxLiveManager _XboxToken = new XboxLiveManager();

        //public property
        public static GoldGamesViewModel Instance
        {
            get { return _Instance; }
        }

        //Initialize
        public GoldGamesViewModel()
        {
        }

        public void Destroy()
        {
            if (_XboxToken != null)
            {
                _XboxToken.Cancel(false);
            }
        }

        public void Initialize()
        {
            var _goldGamesTask = _XboxToken.GetXboxOneGoldListAsync();

            if (_goldGamesTask != null)
            {
                // NotOnCanceled skips the handler when the fetch is canceled; no scheduler is
                // passed, so subscribers may be called off the caller's thread.
                _goldGamesTask.ContinueWith((TaskVar) =>
                {
                    if (_goldGamesTask.Result != null)
                    {
                        Delegate_Notify_GoldGames_Updated?.Invoke(_goldGamesTask.Result);
                    }
                }, TaskContinuationOptions.NotOnCanceled);
                return;
            }
        }
    }
}
