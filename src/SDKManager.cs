/*
 * Wraps calls into the Android activity through AndroidJavaObject and gives the game its ad and
 * platform functions through a singleton that persists across scenes. Awake keeps the first
 * instance, destroys later copies and sets Hide off Android or for a non-AD SDK type. While Hide
 * is set, each wrapper returns early, false or "Null". Start reads the channel and, for most
 * channels, initializes the ad slots and schedules a banner. AdShowRequest_Unity maps a sort to an
 * ad type, ShowAd makes the Java call, and onAdClick runs the action stored by OnADClick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//SDK底层接口，各产品应在此接口增加自己需要的接口，公用的接口应该添加在这里
//sdk管理器，提供sdk所有服务，通过配置可直接用于产品
public class SDKManager : MonoBehaviour
{
    /// <summary>
    /// 静态变量。获取单例对象
    /// </summary>
    static SDKManager instance;
    /// <summary>
    /// ac is the UnityPlayer class and ao its currentActivity; ao is the target of every wrapper's
    /// Call.
    /// </summary>
    AndroidJavaClass ac;
    AndroidJavaObject ao;
    /// <summary>
    /// 该广告sdk是原生还是api
    /// </summary>
    [SerializeField]
    public SDKType m_SDKType;

    /// <summary>
    /// When set, Update sends the Escape key to Quit_UnityByType.
    /// </summary>
    [SerializeField]
    private bool UpdateToQuit;
    [SerializeField]
    private float UpdateShowBannerTime; //每xx秒显示banner，到时候会刷新。
    /// <summary>
    /// Seconds since the last periodic banner request; ActiveBanner and an ad-close callback
    /// carrying "12" reset it.
    /// </summary>
    [HideInInspector]
    private float m_time;

    [SerializeField]
    private bool IsUpdateShowBanner;

    /// <summary>
    /// Checked first by every Java wrapper; true means the Java call is skipped.
    /// </summary>
    [HideInInspector]
    private bool Hide = false;

    /// <summary>
    /// Filled from GetChanel in Start, and left unset there while Hide is true.
    /// </summary>
    [HideInInspector]
    public string Chanel; //渠道字符串

    /// <summary>
    /// The private constructor blocks new from other classes; instances come from the scene or from
    /// AddComponent in Instance.
    /// </summary>
    private SDKManager()
    {
    }

    /// <summary>
    /// Returns the instance set in Awake; before any Awake has run, the getter adds one to a new
    /// GameObject, whose Awake sets it up as for a scene's.
    /// </summary>
    public static SDKManager Instance
    {
        get
        {

            // Unity's Object bool test treats a destroyed component as missing, so a destroyed
            // instance is replaced as well.
            if (!instance)
            {
                instance = new GameObject("SDKManager").AddComponent<SDKManager>();
            }
            return instance;
        }
    }

    private bool cps = false;
    private void Awake()
    {
        // Destroy on a later copy is deferred, so the rest of this Awake still runs for that copy.
        if (instance)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
            this.gameObject.name = "SDKManager";
        }
        // Non-Android builds and any SDKType other than AD make every Java wrapper do nothing.
        if (Application.platform != RuntimePlatform.Android || m_SDKType != SDKType.AD)
        {
            Hide = true;
        }
        //直接加载对象
        ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //获取context
        ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
        if (ao == null)
        {
            Debug.LogError("Current AndroidJavaObject is null");
        }
    }

    private void Update()
    {
        if (IsUpdateShowBanner)
        {
            UpdateShowBanner();
        }

        if (UpdateToQuit)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Quit_UnityByType();
            }
        }
    }

    private void Start()
    {
        // With Hide set, cps stays false, so Quit_UnityByType falls through to its SDKType switch.
        if (Hide)
        {
            return;
        }
        Chanel = GetChanel();

        //文件广告线上广告初始化
        if (!Chanel.Contains("oppo"))
        {
            cps = true;
            if (Chanel.Contains("2345") || Chanel.Contains("233"))
            {
                UInitBanner("mix_banner", "7306", 1, 2);
                UInitFullScreenVideo("mix_full", "7307", 1, 2);
                UInitInterstitialAd("mix_2", "7308", 2, 2);

                StartCoroutine(ShowBanner(1.5f));
            }
            else
            {
                UInitBanner("mix_banner", "7303", 1, 2);
                UInitFullScreenVideo("mix_full", "7304", 1, 2);
                UInitInterstitialAd("mix_2", "7305", 2, 2);
                StartCoroutine(ShowBanner(1.5f));
            }
        }
    }

    #region IOS power
    /// <summary>
    /// Each query asks the activity for a boolean by method name and returns false while Hide is
    /// set.
    /// </summary>
    public bool InterstitialAdHide(int param)
    {
        if (Hide)
        {
            return false;
        }
        return ao.Call<bool>("isInterstitialAdHide", param);
    }

    public bool InterstitialAdHide2(string adId, int param)
    {
        if (Hide)
        {
            return false;
        }
        return ao.Call<bool>("isInterstitialAdHide2", adId, param);
    }

    public bool isNativeInterstitialAdHide(int param)
    {
        if (Hide)
        {
            return false;
        }
        return ao.Call<bool>("isNativeInterstitialAdHide", param);
    }

    public bool isNativeInterstitialAdHide2(string adId, int param)
    {
        if (Hide)
        {
            return false;
        }
        return ao.Call<bool>("isNativeInterstitialAdHide2", adId, param);
    }

    public bool isRewardHide(int param)
    {
        if (Hide)
        {
            return false;
        }
        return ao.Call<bool>("isRewardHide", param);
    }
    #endregion

    /// <summary>
    /// 获取渠道
    /// </summary>
    public string GetChanel()
    {
        if (Hide)
        {
            return "Null";
        }
        // Start calls Contains on this result, so the Java method must return a string.
        return ao.Call<string>("UChannel");
    }

    #region 广告相关
    /// <summary>
    /// 插屏广告
    /// </summary>
    private void UInitInterstitialAd(string adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        // Each init call passes the activity itself first, then the ad id, the open id and two
        // ints.
        ao.Call("UInitInterstitialAd", ao, adId, openId, param, limit);
    }

    /// <summary>
    /// 插屏广告
    /// </summary>
    private void UInitInterstitialAd2(string adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitInterstitialAd2", ao, adId, openId, param, limit);
    }


    /// <summary>
    /// 原生插屏广告
    /// </summary>
    private void UInitNativeInterstitialAd(string adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitNativeInterstitialAd", ao, adId, openId, param, limit);
    }

    /// <summary>
    /// 原生插屏广告
    /// </summary>
    private void UInitNativeInterstitialAd2(string adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitNativeInterstitialAd2", ao, adId, openId, param, limit);
    }
    private void UInitMultipleNativeInterstitialAd(string[] adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        // The id array is sent as a single Java array argument.
        ao.Call("UInitMultipleNativeInterstitialAd", ao, adId, openId, param, limit);
    }
    /// <summary>
    /// 结束掉插屏2广告
    /// </summary>
    /// <param name="adId"></param>
    private void initInterstitialAd2_Over(string adId)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("initInterstitialAd2_Over", adId);
    }

    /// <summary>
    /// 全屏视频
    /// </summary>
    private void UInitFullScreenVideo(string adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitFullScreenVideo", ao, adId, openId, param, limit);
    }

    /// <summary>
    /// 奖励视频
    /// </summary>
    private void UInitReward(string adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitReward", ao, adId, openId, param, limit);
    }


    /// <summary>
    /// banner广告
    /// </summary>
    private void UInitBanner(string adId, string openId, int gravity, int limit)
    {
        if (Hide)
        {
            return;
        }
        // Start passes gravity 1 and limit 2 for the banner.
        ao.Call("UInitBanner", ao, adId, openId, gravity, limit);
    }
    /// <summary>
    /// 关闭banner广告
    /// </summary>
    private void UCloseBanner()
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UCloseBanner");
    }

    /// <summary>
    /// banner2模板广告
    /// </summary>
    private void UInitNativeTempletBanner(string adId, string openId, int gravity, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitNativeTempletBanner", ao, adId, openId, gravity, limit);
    }

    /// <summary>
    /// banner2为信息流广告
    /// </summary>
    private void UInitNativeBanner(string adId, string openId, int gravity, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitNativeBanner", ao, adId, openId, gravity, limit);
    }

    /// <summary>
    /// 应用内跳转应用内评分功能
    /// </summary>
    private void UJump2Market()
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UJump2Market");
    }
    /// <summary>
    /// 显示开屏广告
    /// </summary>
    public void UShowSplashAd()
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UShowSplashAd");
    }
    /// <summary>
    /// 创建互推插入
    /// </summary>
    public void UPopularize()
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UPopularize");
    }
    /// <summary>
    /// 创建跳转Link
    /// </summary>
    public void UNativeLink()
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UNativeLink", ao);
    }
    #endregion


    #region 功能扩展

    /// <summary> 提示信息在安卓设备弹出  </summary>
    private void ShowToast(string msg)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("showToast", msg);
    }

    /// <summary> 扩展--游戏渠道sdk登录 </summary>
    public void ULogin(bool hasParm = false)
    {
        if (Hide)
        {
            return;
        }
        // hasParm picks between the Java overload that takes the activity and the one that takes
        // no arguments; the two methods below work the same way.
        if (hasParm)
        {
            ao.Call("ULogin", ao);
        }
        else
        {
            ao.Call("ULogin");
        }
    }

    /// <summary> 扩展--防沉迷 </summary>
    public void UVerifiedInfo(bool hasParm = false)
    {
        if (Hide)
        {
            return;
        }
        if (hasParm)
        {
            ao.Call("UVerifiedInfo", ao);
        }
        else
        {
            ao.Call("UVerifiedInfo");
        }
    }

    /// <summary> 扩展--娱乐 </summary>
    public void ULeisure(bool hasParm = false)
    {
        if (Hide)
        {
            return;
        }
        if (hasParm)
        {
            ao.Call("ULeisure", ao);
        }
        else
        {
            ao.Call("ULeisure");
        }
    }


    /// <summary>
    /// 展示广告
    /// </summary>
    /// <param name="AD_TYPE">广告类型</param>
    /// <param name="Parm">具体参数</param>
    private void ShowAd(ADType AD_TYPE, int Parm = 0, string ADID = "")
    {
        if (Hide)
        {
            return;
        }
        // Only NORMAL_2 and NATIVE_2 pass ADID, the three banner types pass no arguments, and an
        // unlisted type does nothing.
        switch (AD_TYPE)
        {
            case ADType.NORMAL_1:
                ao.Call("UShowInterstitialAd", Parm); //展示原生
                break;
            case ADType.NORMAL_2:
                ao.Call("UShowInterstitialAd2", ADID, Parm); //展示融合广告
                break;
            case ADType.NATIVE_1:
                ao.Call("UShowNativeInterstitialAd", Parm);//展示原生
                break;
            case ADType.NATIVE_2:
                ao.Call("UShowNativeInterstitialAd2", ADID, Parm); //展示融合广告
                break;
            case ADType.NATIVE_MUL:
                ao.Call("UShowMultipleNativeInterstitialAd", Parm); //通屏广告
                break;
            case ADType.BANNER:
                ao.Call("UShowBanner");//展示banner
                break;
            case ADType.BANNER_NATIVE:
                ao.Call("UShowNativeBanner");
                break;
            case ADType.BANNER_TEMPLET:
                ao.Call("UShowNativeTempletBanner");
                break;
            case ADType.REWARD:
                ao.Call("UShowReward", Parm); //展示激励视频广告
                break;
            case ADType.FULLSCREENVIDEO:
                ao.Call("UShowFullScreenVideo", Parm);//展示全屏视频广告
                break;
            default:
                break;
        }
    }
    #endregion


    /// <summary>
    /// 显示广告调用
    /// </summary>
    public void AdShowRequest_Unity(ADSort Sort, int ID = 0, string AD_ID = "")//ID是以10递增 ，100是以普通广告的间隔
    {
        // The print comes before the Hide check, so it logs even when no ad is shown.
        print("AdShowRequest_Unity");

        if (Hide)
        {
            return;
        }

        // On cps channels ID 1 turns any sort into a full-screen video: the UIManager panels pass
        // IMAGE with 1 and get a video, while LoadNextLevel's IMAGE with 2 stays an interstitial.
        if (cps == true)
        {
            if (ID == 1)
            {
                Sort = ADSort.FULLSCREENVIDEO;
            }
        }

        // Each sort maps to one ad type; the ID becomes Parm for every type except the banner.
        switch (Sort)
        {
            case ADSort.BANNER:
                ShowAd(ADType.BANNER);
                break;
            case ADSort.IMAGE:
                ShowAd(ADType.NORMAL_1, ID);
                break;
            case ADSort.REWARD:
                ShowAd(ADType.REWARD, ID);
                break;
            case ADSort.FULLSCREENVIDEO:
                ShowAd(ADType.FULLSCREENVIDEO, ID);
                break;
            default:
                Debug.LogError("This Sort is Undefine :" + Sort.ToString());
                break;
        }
    }



    #region public



    /// <summary>
    /// 激励视频获取奖励后回调对应action
    /// </summary>
    /// <param name="value"></param>
    public void OnADClick(System.Action value)
    {
        // The action is stored before the reward ad with ID 101 is requested, and onAdClick runs
        // it when Java reports "101". With a non-AD SDK type it runs at once.
        curAction = value;

        if (m_SDKType == SDKType.AD)
        {
            AdShowRequest_Unity(ADSort.REWARD, 101);
        }
        else
        {
            UnityCallBack();
        }
    }

    #endregion



    /// <summary>
    /// Start uses this to show the first banner 1.5 seconds of scaled time after ad setup.
    /// </summary>
    IEnumerator ShowBanner(float time = 1.5f)
    {
        yield return new WaitForSeconds(time);
        AdShowRequest_Unity(ADSort.BANNER);
    }
    /// <summary>
    /// 每xx秒显示banner，到时候会刷新。
    /// </summary>
    void UpdateShowBanner()
    {
        m_time += Time.deltaTime;
        // With UpdateShowBannerTime at 30, a banner is requested on the first frame m_time reaches
        // 30, and the count then restarts from 0, so any extra time past 30 is dropped.
        if (m_time >= UpdateShowBannerTime)
        {
            AdShowRequest_Unity(ADSort.BANNER);
            m_time = 0;
        }
    }
    public void ActiveBanner(bool open)
    {
        // Both branches restart the refresh count, so the next periodic request comes a full
        // interval after a manual show or close.
        if (open)
        {
            m_time = 0;
            AdShowRequest_Unity(ADSort.BANNER); //先刷新
        }
        else
        {
            m_time = 0;
            UCloseBanner(); //退出后
        }
    }
    //退出游戏
    public void Quit_Unity()
    {
        print("SDKQuit");
        // Looks up the activity again instead of using ao, and disposes of the class handle when
        // done; the activity passes itself to UQuitGame.
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject currentActivity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            if (currentActivity != null)
            {
                currentActivity.Call("UQuitGame", currentActivity);
            }
        }
    }
    /// <summary>
    /// 退出游戏 --结合地方游戏
    /// </summary>
    public void Quit_UnityByType()
    {
        // On cps channels the game quits through Unity; otherwise the API type quits through
        // Unity, and any other type asks the activity to quit.
        if (cps == true)
        {
            Application.Quit();
        }
        else
        {
            switch (m_SDKType)
            {
                case SDKType.API:
                    Application.Quit();
                    break;
                default:
                    Quit_Unity();
                    break;
            }
        }
    }

    #region 安卓回调
    // Callback.
    void onAdReady(object obj)
    {
        //资源准备好字段
    }
    //广告关闭
    void onAdClose(object obj)
    {
        var p_str = "";
        if (obj == null)
        {
            return;
        }
        // A payload that is not a string becomes null and matches no case, so only a "12" payload
        // resets the banner timer.
        p_str = obj as string;
        switch (p_str)
        {
            case "12":
                m_time = 0;
                break;
        }
    }
    //广告展示成功
    void onAdShow(object obj)
    {
    }

    void onAdFailed(object obj)
    {
    }

    /// <summary>
    /// 广告播放完毕
    /// </summary>
    /// <param name="obj"></param>
    void onAdClick(object obj)
    {
        var p_str = "";
        if (obj == null)
        {
            return;
        }
        p_str = obj as string;

        // Only "101", the ID that OnADClick requests, fires the stored action.
        if (p_str == "101")
        {
            UnityCallBack();
        }
    }

    /// <summary>
    /// Toast用于实现一些错误提示
    /// </summary>
    /// <param name="obj"></param>
    void onShowMsg(object obj)
    {
        var p_str = "";
        if (obj == null)
        {
            return;
        }
        p_str = obj as string;
        // The payload has the form type_flag: anything without exactly one underscore is ignored,
        // and so is flag "1". For example, "101_0" shows the toast.
        var splitStr = p_str.Split('_');
        if (splitStr.Length != 2)
        {
            return;
        }
        if (splitStr[1] == "1")
        {
            return;
        }
        var p_type = splitStr[0];
        switch (p_type)
        {
            case "101":
                ShowToast("资源未准备好");
                break;
        }
    }
    #endregion

    /// <summary>
    /// Holds at most one pending action; UnityCallBack clears it after running it, so a repeated
    /// callback does nothing.
    /// </summary>
    System.Action curAction = null;
    //回调给unity的类型
    void UnityCallBack()
    {
        if (curAction != null)
        {
            curAction();
        }
        curAction = null;
    }
}
