/*
 * Singleton that fills one shared ScreenShotShowcaseDataModel with a screenshot's URI, title and
 * publish date, and drives that model's loading indicator. Start loads an item, Reset clears it,
 * and TriggerShowLoading switches loading on or off.
 */
using GameTubePortable.Models;
using System;

namespace GameTubePortable.ViewModels
{
    public class ScreenShotShowcaseViewModel
    {
        //Private
        private static readonly ScreenShotShowcaseViewModel _Instance = new ScreenShotShowcaseViewModel();
        /// <summary>
        /// A public field; the same instance is reused for every screenshot, so Start and Reset
        /// overwrite it in place.
        /// </summary>
        public ScreenShotShowcaseDataModel _ScreenShotShowcaseDataModel;

        //Public property
        public static ScreenShotShowcaseViewModel Instance
        {
            get { return _Instance; }
        }
 
        //Initialize
        private ScreenShotShowcaseViewModel()
        {
            _ScreenShotShowcaseDataModel = new ScreenShotShowcaseDataModel();
        }

        //init
        public void Start(MediaDataStub _ScreenShot)
        {
            _ScreenShotShowcaseDataModel.ScreenShotMainUri = _ScreenShot.mainUri;
            _ScreenShotShowcaseDataModel.Title = _ScreenShot.titleName;
            // .Date drops the time of day, so a value published at 14:30 is stored as midnight of
            // the same day.
            _ScreenShotShowcaseDataModel.PublishedDate = Convert.ToDateTime(_ScreenShot.publishedDate).Date;
            _ScreenShotShowcaseDataModel.ShowShadow = false;
        }

        //reset
        public void Reset()
        {
            DebugMessage.Instance.CriticalError("reset");
            // PublishedDate is not cleared and keeps the last screenshot's date until the next
            // Start.
            _ScreenShotShowcaseDataModel.ScreenShotMainUri = "";
            _ScreenShotShowcaseDataModel.Title = "";
            _ScreenShotShowcaseDataModel.ShowShadow = false;
        }

        //Handle Loading
        public void TriggerShowLoading(Boolean _Show,String _Label)
        {
            LOADING_TYPE _Trigger = LOADING_TYPE.STOP_LOADING;
            if (_Show == true)
            {
                _Trigger = LOADING_TYPE.START_LOADING;
            }
            else {
                // Stopping the loader also turns the shadow on, while starting it leaves the
                // shadow as it was.
                _ScreenShotShowcaseDataModel.ShowShadow = true;
            }

            _ScreenShotShowcaseDataModel.ShowLoading(_Trigger, _Label, MENU_ITEM.DVRHUB, false, PAGE_TYPE.SCREENSHOT);
        }
    }
}
