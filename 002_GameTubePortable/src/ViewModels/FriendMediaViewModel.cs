/*
 * Extends MediaViewModel so the inherited _MediaType can be changed after construction, and
 * supplies an XboxLiveFriendManager as the inherited _XboxToken.
 */
using GameTubePortable.Models;
using GameTubePortable.XboxLive;

namespace GameTubePortable.ViewModels
{
    public class FriendMediaViewModel : MediaViewModel
    {
        public FriendMediaViewModel(MEDIA_TYPE MediaType) : base(MediaType)
        {

        }

        public void SwitchMediaType(MEDIA_TYPE _Type)
        {
            _MediaType = _Type;
        }

        protected override void InitializeToken()
        {
            _XboxToken = new XboxLiveFriendManager();
        }
    }
}
