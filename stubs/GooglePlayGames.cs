// Stand-in for Google Play Games' status codes.
namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus
    {
        Success = 1,
        Failure = -1
    }
}
