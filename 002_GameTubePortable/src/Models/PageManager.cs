using System.Collections.Generic;

namespace GameTubePortable.Models
{
    /// <summary>
    /// Tracks the current menu item and the last page position for each item, in a process-wide
    /// singleton.
    /// </summary>
    public class PageManager
    {
        private static readonly object Mutex = new object();
        private static PageManager _Instance = null;

        private MENU_ITEM _CurrentMenuItem = MENU_ITEM.NONE;
        private Dictionary<MENU_ITEM, int> _CurrentPage = new Dictionary<MENU_ITEM, int>();
        private bool _LinkItemChosen = false;

        public static PageManager Instance
        {
            get
            {
                // Created lazily under the lock, so concurrent first calls still produce one
                // instance.
                lock (Mutex)
                {
                    if (_Instance == null)
                    {
                        _Instance = new PageManager();
                    }
                }
                return _Instance;
            }
        }

        private PageManager()
        {
        }

        // A new MainActivity starts with no current page, though the process (and this singleton) lives on.
        public void Reset()
        {
            _CurrentMenuItem = MENU_ITEM.NONE;
            _LinkItemChosen = false;
            _CurrentPage.Clear();
        }

        public MENU_ITEM GetCurrentMenuItem()
        {
            return _CurrentMenuItem;
        }

        public void SetCurrentMenuItem(MENU_ITEM _Item)
        {
            // A non-page item only sets the link flag and leaves the current item unchanged. Page
            // position and visibility checks therefore keep following the page underneath.
            _LinkItemChosen = IsPageItem(_Item) == false;
            if (_LinkItemChosen == false)
            {
                _CurrentMenuItem = _Item;
            }
        }

        public bool IsSameTargetPage(ref MENU_ITEM _Item)
        {
            // After a link item (Q & A, Facebook, ...) the page it left is shown again when chosen.
            return _Item == _CurrentMenuItem && _LinkItemChosen == false;
        }

        public void SetCurrentPage(int _Position)
        {
            // Stored under the current item, so each menu item keeps its own position. Before any
            // item is set, the position goes under NONE.
            _CurrentPage[_CurrentMenuItem] = _Position;
        }

        public PAGE_TYPE GetCurrentPageType()
        {
            if (_CurrentMenuItem == MENU_ITEM.IN_THE_CAPTURES)
            {
                return PAGE_TYPE.IN_THE_CAPTURES;
            }
            return PAGE_TYPE.NONE;
        }

        public bool IsSearchBarVisible()
        {
            switch (_CurrentMenuItem)
            {
                case MENU_ITEM.IN_THE_CAPTURES:
                    // Position 2 hides the search bar here and the toolbar button below. An item
                    // with no stored position counts as 0 and shows them.
                    return GetPosition() != 2;
                case MENU_ITEM.GAMERTAG_SETUP:
                    // Hidden at position 0, which includes an item never given a position.
                    return GetPosition() != 0;
                case MENU_ITEM.GAME_INFO:
                case MENU_ITEM.GAME_DISCOUNT:
                    return true;
            }
            return false;
        }

        public bool IsToolbarButtonVisible()
        {
            if (_CurrentMenuItem == MENU_ITEM.IN_THE_CAPTURES)
            {
                return GetPosition() != 2;
            }
            return _CurrentMenuItem == MENU_ITEM.GAME_DISCOUNT;
        }

        public bool IsFriendExitButtonVisible()
        {
            return _CurrentMenuItem == MENU_ITEM.GAMERTAG_SETUP || IsXBOXStoreButtonVisible();
        }

        public bool IsXBOXStoreButtonVisible()
        {
            return _CurrentMenuItem == MENU_ITEM.MY_CHOICES_FROM_GAMEINFO || _CurrentMenuItem == MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT;
        }

        private int GetPosition()
        {
            int _Position = 0;
            // TryGetValue sets the out value to 0 when the key is missing, so an unrecorded item
            // reads as position 0.
            _CurrentPage.TryGetValue(_CurrentMenuItem, out _Position);
            return _Position;
        }

        /// <summary>
        /// These items change the current page. Any other item is a link item, handled by
        /// SetCurrentMenuItem.
        /// </summary>
        private bool IsPageItem(MENU_ITEM _Item)
        {
            switch (_Item)
            {
                case MENU_ITEM.IN_THE_CAPTURES:
                case MENU_ITEM.GAME_INFO:
                case MENU_ITEM.GAME_DISCOUNT:
                case MENU_ITEM.GAMERTAG_SETUP:
                case MENU_ITEM.GAMERTAG_SETUP_FROM_GAMEINFO:
                case MENU_ITEM.GAMERTAG_CONNECTION_OPTION:
                case MENU_ITEM.GAMERTAG_LOGIN:
                case MENU_ITEM.MY_CHOICES_FROM_GAMEINFO:
                case MENU_ITEM.MY_CHOICES_FROM_GAMEDISCOUNT:
                    return true;
            }
            return false;
        }
    }
}
