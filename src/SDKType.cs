/// <summary>
/// Whether the ad SDK is the native one (AD) or an API build that shows no ads.
/// </summary>
public enum SDKType
{
    AD,
    API
}
