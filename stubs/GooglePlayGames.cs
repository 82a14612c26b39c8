// Empty declarations standing in for the Play Games plugin, which is not callable here: only the
// types that src/GooglePlayGames and src/Com name, and one type in each namespace a using names.
namespace GooglePlayGames
{
    public interface TokenClient { }
}

namespace GooglePlayGames.OurUtils
{
    public static class Logger { }
}

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { }
    public enum ResponseStatus { }
    public class PlayGamesClientConfiguration { }
    public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
}

namespace GooglePlayGames.Native.Cwrapper
{
    public static class Types { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
}
