/*
 * Shared holders for downloaded data. The four "player" classes each pair a list of stubs with a
 * current stub and expose one static `Instance`, so every caller reading `Instance` sees the same
 * list and selection. The two package classes pair a list of sets with a network status.
 */
using System.Collections.Generic;

namespace GameTubePortable.Models
{
    public class GameInfoPlayerDataModel
    {
        /// <summary>
        /// Starts as an empty list, not null, so callers can add to it or loop over it straight
        /// away.
        /// </summary>
        public List<GameInfoStub> GameInfoStubList { get; set; } = new List<GameInfoStub>();

        public GameInfoStub GameInfoData { get; set; } = new GameInfoStub();

        public GameInfoPlayerDataModel()
        {
        }

        /// <summary>
        /// Created once, when the type initializes. Replacing the list or the current item through
        /// the setters changes what every user of `Instance` sees.
        /// </summary>
        public static GameInfoPlayerDataModel Instance { get; } = new GameInfoPlayerDataModel();
    }

    public class GameDiscountPlayerDataModel
    {
        public List<GameDiscountStub> GameDiscountStubList { get; set; } = new List<GameDiscountStub>();

        public GameDiscountStub GameDiscountData { get; set; } = new GameDiscountStub();

        public GameDiscountPlayerDataModel()
        {
        }

        public static GameDiscountPlayerDataModel Instance { get; } = new GameDiscountPlayerDataModel();
    }

    public class ClubPlayerDataModel
    {
        public List<ClubStub> ClubStubList { get; set; } = new List<ClubStub>();

        public ClubStub ClubData { get; set; } = new ClubStub();

        public ClubPlayerDataModel()
        {
        }

        public static ClubPlayerDataModel Instance { get; } = new ClubPlayerDataModel();
    }

    public class PlayerDataModel
    {
        public List<FriendStub> FriendStubList { get; set; } = new List<FriendStub>();

        public FriendStub FriendData { get; set; } = new FriendStub();

        public PlayerDataModel()
        {
        }

        public static PlayerDataModel Instance { get; } = new PlayerDataModel();
    }

    public class GameClipPackage
    {
        public List<GameTubePortable.JSON.GameclipSet> GameClipList { get; set; } = new List<GameTubePortable.JSON.GameclipSet>();

        /// <summary>
        /// No value is set here, so it holds the enum's default until the producer assigns one.
        /// </summary>
        public NETWORK_STATUS Network_Status { get; set; }
    }

    public class ScreenshotPackage
    {
        public List<GameTubePortable.JSON.ScreenshotSet> ScreenshotList { get; set; } = new List<GameTubePortable.JSON.ScreenshotSet>();

        public NETWORK_STATUS Network_Status { get; set; }
    }
}
