/*
 * Drives SDKManager through Begin, which sets the platform and channel, lets a caller set
 * serialized fields before the object is activated, and runs one 0.1 s frame so the manager
 * starts. Each test then calls the manager's public methods or delivers SDK replies with Reply. It
 * checks the ordered list of bridge calls recorded in AndroidJavaObject.calls. Timing checks count
 * frames: World.Frame advances the world by the given seconds, so Frames(4, 0.25f) is one second.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// SDKManager on its own, as on the phone unless a test says otherwise. The SDK's replies are
/// sent as messages to the "SDKManager" object, as the phone sends them.
/// </summary>
public class AdTests : WorldTest
{
    /// <summary>
    /// With android false the platform is left unchanged, which the first test uses as its
    /// off-Android case.
    /// </summary>
    static SDKManager Begin(string channel, SDKType type = SDKType.AD, bool android = true, System.Action<SDKManager> serialize = null)
    {
        if (android)
        {
            Application.platform = RuntimePlatform.Android;
        }
        AndroidJavaObject.channel = channel;
        var g = Level.Make("SDK");
        var sdk = g.AddComponent<SDKManager>();
        sdk.m_SDKType = type;
        // The hook runs before SetActive, so the fields it sets are already in place when the
        // manager first runs, as they would be after a scene load.
        serialize?.Invoke(sdk);
        g.SetActive(true);
        World.Frame(0.1f);
        return sdk;
    }

    /// <summary>
    /// SendMessage reaches the manager by method name, so the message string must match a method on
    /// the "SDKManager" object.
    /// </summary>
    static void Reply(string message, string value)
    {
        GameObject.Find("SDKManager").SendMessage(message, value);
    }

    static List<string> Calls()
    {
        return AndroidJavaObject.calls;
    }

    [Fact]
    public void OffAndroidOrWithApiEveryBridgeCallDoesNothing()
    {
        var sdk = Begin("store", SDKType.AD, false);
        int rewards = 0;

        // Off Android each call below must leave the recorded list empty, and the queries fall
        // back to "Null" and false.
        sdk.AdShowRequest_Unity(ADSort.REWARD, 3);
        sdk.ActiveBanner(false);
        sdk.ULogin(true);
        sdk.UNativeLink();
        Assert.Equal("Null", sdk.GetChanel());
        Assert.False(sdk.InterstitialAdHide(1) || sdk.isNativeInterstitialAdHide2("a", 1) || sdk.isRewardHide(1));
        Assert.Empty(Calls());
        World.Clear();
        // On Android with SDKType.API, a reward request grants its reward at once and still
        // records no bridge call.
        sdk = Begin("store", SDKType.API);
        sdk.OnADClick(() => rewards++);
        Assert.Equal(1, rewards);
        Assert.Empty(Calls());
        World.Clear();
        // After World.Clear the static Instance can still be called, and a call through it records
        // nothing.
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 1);
        Assert.Empty(Calls());
    }

    [Theory]
    [InlineData("store", "7303 7304 7305")]
    [InlineData("m2345", "7306 7307 7308")]
    [InlineData("x233", "7306 7307 7308")]
    [InlineData("oppo_cn", "")]
    public void ChannelPicksTheAdSetupAndBannerFollows(string channel, string openIds)
    {
        Begin(channel);
        string[] ids = openIds.Split(' ');
        var expected = new List<string> { "UChannel()" };
        // oppo_cn gets no ad setup: Split gives a single empty entry that goes unused, and only
        // UChannel() is expected.
        if (openIds != "")
        {
            expected.Add("UInitBanner(activity, mix_banner, " + ids[0] + ", 1, 2)");
            expected.Add("UInitFullScreenVideo(activity, mix_full, " + ids[1] + ", 1, 2)");
            expected.Add("UInitInterstitialAd(activity, mix_2, " + ids[2] + ", 2, 2)");
        }

        // With Begin's frame this is 1.5 s: the three inits are recorded but there is no banner
        // yet, and the next 0.1 s frame, at 1.6 s, adds UShowBanner().
        Frames(14);
        Assert.Equal(expected, Calls());
        World.Frame(0.1f);
        if (openIds != "")
        {
            expected.Add("UShowBanner()");
        }
        Assert.Equal(expected, Calls());
    }

    [Fact]
    public void EachSortReachesItsBridgeMethodAndIdOneBecomesVideoOffOppo()
    {
        var sdk = Begin("store");
        // Clearing drops the channel and init calls that Begin recorded, so only the calls below
        // are compared, in order.
        Calls().Clear();

        sdk.AdShowRequest_Unity(ADSort.BANNER);
        sdk.AdShowRequest_Unity(ADSort.IMAGE, 2);
        // On store an IMAGE request with id 1 is recorded as UShowFullScreenVideo(1), while id 2
        // stays an interstitial; on oppo, below, id 1 stays UShowInterstitialAd(1).
        sdk.AdShowRequest_Unity(ADSort.IMAGE, 1);
        sdk.AdShowRequest_Unity(ADSort.REWARD, 5);
        sdk.AdShowRequest_Unity(ADSort.FULLSCREENVIDEO, 3);
        sdk.InterstitialAdHide(4);
        sdk.InterstitialAdHide2("a", 4);
        sdk.isNativeInterstitialAdHide(4);
        sdk.isNativeInterstitialAdHide2("b", 4);
        Assert.False(sdk.isRewardHide(4));
        Assert.Equal(new[] { "UShowBanner()", "UShowInterstitialAd(2)", "UShowFullScreenVideo(1)", "UShowReward(5)",
            "UShowFullScreenVideo(3)", "isInterstitialAdHide(4)", "isInterstitialAdHide2(a, 4)",
            "isNativeInterstitialAdHide(4)", "isNativeInterstitialAdHide2(b, 4)", "isRewardHide(4)" }, Calls());
        World.Clear();
        sdk = Begin("oppo");
        sdk.AdShowRequest_Unity(ADSort.IMAGE, 1);
        Assert.Equal("UShowInterstitialAd(1)", Calls()[^1]);
    }

    [Fact]
    public void RewardRunsOnceWhenTheSdkReportsClickOnOneHundredOne()
    {
        var sdk = Begin("store");
        int rewards = 0;
        // On store the reward request goes out as UShowReward(101), and the reward waits for an
        // onAdClick reply.
        sdk.OnADClick(() => rewards++);

        Assert.Equal("UShowReward(101)", Calls()[^1]);
        // A reply for another id grants nothing, and a repeated 101 reply does not grant a second
        // reward.
        Reply("onAdClick", "102");
        Assert.Equal(0, rewards);
        Reply("onAdClick", "101");
        Reply("onAdClick", "101");
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void BannerTimerAndSdkMessages()
    {
        // Serialize turns on banner refresh with a one-second interval before the manager starts.
        var sdk = Begin("oppo", SDKType.AD, true, s =>
        {
            Serialize(s, "IsUpdateShowBanner", true);
            Serialize(s, "UpdateShowBannerTime", 1f);
        });
        int Banners() => Calls().FindAll(c => c == "UShowBanner()").Count;

        // After 1.1 s, one banner has been shown.
        Frames(4, 0.25f);
        Assert.Equal(1, Banners());
        World.Frame(0.25f);
        sdk.ActiveBanner(true);
        Assert.Equal(2, Banners());
        Frames(3, 0.25f);
        // After onAdClose the next banner comes one second later: three 0.25 s frames give none,
        // and the fourth gives the third UShowBanner().
        Reply("onAdClose", "12");
        Frames(3, 0.25f);
        Assert.Equal(2, Banners());
        World.Frame(0.25f);
        Assert.Equal(3, Banners());
        // Closing the banner records UCloseBanner(), and no banner is shown over the next 0.75 s.
        sdk.ActiveBanner(false);
        Assert.Equal("UCloseBanner()", Calls()[^1]);
        Frames(3, 0.25f);
        Assert.Equal(3, Banners());

        // Of these four replies only "101_0" is shown as a toast.
        Reply("onShowMsg", "101_1");
        Reply("onShowMsg", "101");
        Reply("onShowMsg", "101_0_1");
        Assert.DoesNotContain(Calls(), c => c.StartsWith("showToast"));
        Reply("onShowMsg", "101_0");
        Assert.Equal("showToast(资源未准备好)", Calls()[^1]);
    }

    [Theory]
    [InlineData("store", SDKType.AD, true)]
    [InlineData("oppo", SDKType.API, true)]
    [InlineData("oppo", SDKType.AD, false)]
    public void EscapeQuitsOrAsksTheActivity(string channel, SDKType type, bool quits)
    {
        // Escape quits the application on store and for SDKType.API; on oppo with SDKType.AD it
        // asks the activity through UQuitGame(activity) instead.
        Begin(channel, type, true, s => Serialize(s, "UpdateToQuit", true));

        Input.PressKey(KeyCode.Escape);
        World.Frame(0.1f);
        Assert.Equal(quits, Application.quitCalled);
        Assert.Equal(!quits, Calls().Contains("UQuitGame(activity)"));
    }

    [Fact]
    public void ExtrasReachTheirBridgeMethods()
    {
        var sdk = Begin("oppo");
        Calls().Clear();

        // Each method called with true passes the activity to its bridge call, and UNativeLink()
        // passes the activity without being asked.
        sdk.ULogin();
        sdk.ULogin(true);
        sdk.UVerifiedInfo();
        sdk.UVerifiedInfo(true);
        sdk.ULeisure();
        sdk.ULeisure(true);
        sdk.UShowSplashAd();
        sdk.UPopularize();
        sdk.UNativeLink();
        Assert.Equal(new[] { "ULogin()", "ULogin(activity)", "UVerifiedInfo()", "UVerifiedInfo(activity)", "ULeisure()",
            "ULeisure(activity)", "UShowSplashAd()", "UPopularize()", "UNativeLink(activity)" }, Calls());
    }
}
