using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi {
    /// <summary>
    /// Specifies third party and internal sources of video data.
    /// </summary>
    public enum VideoCaptureMode { 
        /* Specifies the capture mode of a Unknown.*/
        Unknown = -1, 
        /* Specifies the capture mode of an in game file.*/
        File = 0, 
        /* Specifies the capture mode of a RTMP stream.*/
        Stream

    };

    /// <summary>
    /// Specifies video quality setting options.
    /// </summary>
    public enum VideoQualityLevel { 
        /* Specifies an unknown quality.*/
        Unknown = -1, 
        /* Specifies a standard resolution capture.*/
        SD, 
        /* Specifies a high resolution capture.*/
        HD, 
        /* Specifies a extra high resolution capture.*/
        XHD, 
        /* Specifies a full high resolution capture.*/
        FullHD
    };

    /// <summary>
    /// Specifies the state of the video capture overlay.
    /// </summary>
    public enum VideoCaptureOverlayState { 
        /* Specifies the capture overlay state is uninitialized / unknown .*/
        Unknown = -1, 
        /* Specifies the capture overlay is shown, but not active.*/
        Shown = 1, 
        /* Specifies the capture overlay is shown and active. A capture is in progress as a result of applying video capture state*/
        Started, 
        /* Specifies the capture overlay is shown and active. A capture is no longer in progress.*/
        Stopped, 
        /* Specifies the capture overlay is removed.*/
        Dismissed
    };

    /// <summary>
    /// Specifies the time span(s) to include when looking at leaderboard data.
    /// </summary>
    public enum LeaderboardTimeSpan {
        /* Specifies a time span of one day.*/
        Daily = 1,
        /* Specifies a time span of one week.*/
        Weekly,
        /* Specifies a time span of all time.*/
        AllTime
    }

    /// <summary>
    /// Specifies the collection(s) to include when looking at leaderboard data.
    /// </summary>
    public enum LeaderboardCollection {
        /* Specifies a public collection of scores (the default).*/
        Public = 1,
        /* Specifies a social collection of scores.*/
        Social = 2
    }

    /// <summary>
    /// Specifies the range of results initially shown when a leaderboard is loaded.
    /// </summary>
    public enum LeaderboardStart {
        /* Specifies that the leaderboard results be shown from the top.*/
        TopScores = 1,
        /* Specifies that the leaderboard results be shown centered on a player.*/
        PlayerCentered = 2
    }

    /// <summary>
    /// Specifies a source of data (e.g. local cache or network).
    /// </summary>
    public enum DataSource {
        /* Read from the cache, or network if there is no cached data.*/
        ReadCacheOrNetwork = 0,
        /* Read from the network.*/ 
        ReadNetworkOnly = 1,
    }

    /// <summary>
    /// Values equal the Android Gravity constants (TOP 48, BOTTOM 80, LEFT 3, RIGHT 5,
    /// CENTER_HORIZONTAL 1). This lets them pass straight through SetGravityForPopups. A vertical
    /// and a horizontal value can be OR-ed, for example TOP | CENTER_HORIZONTAL gives 49. Such a
    /// combination is not a named member, so it must be produced by casting.
    /// </summary>
    public enum Gravity {
        /* Specifies that the item should be at the top of its allotted area.*/
        TOP = 48,

        /* Specifies that the item should be at the bottom of its allotted area.*/
        BOTTOM = 80,

        /* Specifies that the item should be at the left end of its allotted area.*/
        LEFT = 3,

        /* Specifies that the item should be at the right end of its allotted area.*/
        RIGHT = 5,

        /* Specifies that the item should be centered on the horizontal axis of its allotted area.*/
        CENTER_HORIZONTAL = 1
    }



    /// <summary>
    /// Handlers receive the incoming invitation together with the shouldAutoAccept flag passed
    /// alongside it.
    /// </summary>
    public delegate void InvitationReceivedDelegate(
            Invitation invitation, bool shouldAutoAccept);
}
