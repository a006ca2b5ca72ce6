// Stands in for Android's Android.Content.PM enums (no Android here).
namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        SensorPortrait = 7,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    [System.Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        MetaData = 128,
        MatchDefaultOnly = 65536,
    }

    public enum PackageInstallMode
    {
        FullInstall = 1,
    }

    public enum PackageInstallStatus
    {
        PendingUserAction = -1,
        Success = 0,
        Failure = 1,
        FailureBlocked = 2,
        FailureAborted = 3,
        FailureInvalid = 4,
        FailureConflict = 5,
        FailureStorage = 6,
        FailureIncompatible = 7,
    }
}
