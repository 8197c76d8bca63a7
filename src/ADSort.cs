/// <summary>
/// The sorts of ad the game asks SDKManager for.
/// </summary>
public enum ADSort
{
    BANNER,
    IMAGE,
    REWARD,
    FULLSCREENVIDEO
}
