/*
 * Decides, per gamertag, whether friend mode and ad-free mode apply. A fixed in-memory list is
 * filled once by the constructor, and a gamertag found in it gets both features whether or not
 * anything was bought. Any other gamertag gets each feature only when the matching purchase flag
 * is set: BuyFriendMode or RemoveAdvertisement, read from the shared SettingViewModel singleton on
 * each call.
 */
using System;
using System.Collections.Generic;
using GameTubePortable.ViewModels;

namespace GameTubePortable.Models
{
    public class AdvertFireWall
    {
        private List<string> _AdvertFireWall =  new List<string>();
        private SettingViewModel _SettingViewModel = SettingViewModel.Instance;

        public AdvertFireWall()
        {
            CreateList();
        }

        private void CreateList()
        {
            _AdvertFireWall.Add("SamplePlayer01");
            _AdvertFireWall.Add("DemoGamer");
            _AdvertFireWall.Add("Example Tester");
            _AdvertFireWall.Add("PlaceholderTag");
        }

        public bool IsFriendFeatureSupport(string _Gamertag)
        {
            // FindIndex returns -1 when nothing matches, and the match ignores case. A null
            // gamertag matches no entry, so the purchase flag alone decides.
            var _InListWithPriority = _AdvertFireWall.FindIndex(x => x.Equals(_Gamertag, StringComparison.OrdinalIgnoreCase)) != -1;
            var _BuyFriendMode = _SettingViewModel.BuyFriendMode;

            if (_InListWithPriority || _BuyFriendMode )
            {
                return true;         
            }
            return false;
        }

        public bool IsGamertagAdvertFree(string _Gamertag)
        {
            var _InListWithPriority = _AdvertFireWall.FindIndex(x => x.Equals(_Gamertag, StringComparison.OrdinalIgnoreCase)) != -1;
            var _BuyRemoveAdMode = _SettingViewModel.RemoveAdvertisement;

            if (_InListWithPriority || _BuyRemoveAdMode)
            {
                return true;
            }
            return false;
        }
    }
}
