/*
 * Gathers small shared types for the games API: a data-source choice, leaderboard query options,
 * video capture enums and a delegate for received invitations.
 */
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1
    }

    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

    /// <summary>
    /// Numbering starts at 1 here and in the next two enums, so their default value, zero, names no
    /// member.
    /// </summary>
    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2
    }

    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }

    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }

    public enum VideoCaptureMode
    {
        /// <summary>
        /// Unknown is -1 here and in the two enums below, so zero means File in this enum and SD in
        /// VideoQualityLevel.
        /// </summary>
        Unknown = -1,
        File = 0,
        Stream = 1
    }

    /// <summary>
    /// No member is zero, so a default-initialized value matches none of these states.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4
    }

    public enum VideoQualityLevel
    {
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3
    }
}
