/*
 * Shows AppLovin interstitials and rewarded ads directly and turns the plugin's string events into
 * game callbacks. OnEnable initializes the SDK. Start preloads one ad of each kind and registers
 * this object's name as the listener. Each show method mutes the game through AllAdManager before
 * showing. When an ad is hidden, onAppLovinEventReceived hands control back to AllAdManager and
 * loads the next ad; a rewarded close grants only after an approval event has arrived.
 */
using System;
using UnityEngine;

public class ApplovinManager : SingletonMonoBehaviour<ApplovinManager>
{

    AllAdManager _allAdManager;
    /// <summary>
    /// Set by the approval event and consumed at the following hide, so one approval grants one
    /// reward.
    /// </summary>
    bool _rewardApproved;

    private void OnEnable()
    {
        _allAdManager = AllAdManager.Instance;
        print("applovin初期化");
        AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
        AppLovin.InitializeSdk();

    }

    /// <summary>
    /// The listener is given by this object's name, which the plugin uses to address the events
    /// handled in onAppLovinEventReceived.
    /// </summary>
    void Start()
    {
        // プリロードを開始し広告を表示する準備をします
        AppLovin.PreloadInterstitial(null);
        // リワード型広告を開始し広告を表示する準備をします
        AppLovin.LoadRewardedInterstitial(null);
        // デリゲートを起動時にセットします
        AppLovin.SetUnityAdListener(this.name);
    }


    //Mopubに伴い動作変更
    public void InterstitialShow_ApplovinDirect()
    {
        // プリロードしている場合は表示をします
        if (AppLovin.IsPreloadedInterstitialVideo())
        {
            print("直でapplovinインター表示");
            // Mutes audio and sets IsAdShowing before the ad starts; the HIDDENINTER event undoes
            // both.
            _allAdManager.AdShowPreparation();

            AppLovin.ShowInterstitial();

            UnityAnalyticsSender.SendAnalytics("inter", "suceeded2");

        }
        else
        {
            print("applovin インター 準備されてない");
            UnityAnalyticsSender.SendAnalytics("inter", "noAd2");
        }
    }


    /// <summary>
    /// リワードを表示する
    /// </summary>
    public void RewardShow_ApplovinDirect()
    {
        if (AppLovin.IsIncentInterstitialReady(null))
        {
            print("applovin 直でreward");
            _allAdManager.AdShowPreparation();

            AppLovin.ShowRewardedInterstitial();

            UnityAnalyticsSender.SendAnalytics("reward", "suceeded2");
        }
        else
        {
            print("Applovinリワード準備できてないよ");
            // A reward that is not ready starts a new load here, whereas a missing interstitial is
            // only preloaded again in Start or after the next hide.
            AppLovin.LoadRewardedInterstitial(null);
            UnityAnalyticsSender.SendAnalytics("reward", "noAd2");
        }
    }

    // AppLovinからのListenerを受け取る メソッド
    void onAppLovinEventReceived(string ev)
    {
        // リワード広告終了時にゲーム側で用いる処理を呼びます
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            // Approval only records the flag; nothing is granted until the ad is hidden.
            _rewardApproved = true;
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {
        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {
            UnityAnalyticsSender.SendAnalytics("reward", "noAd2_failed");
        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            // The reward is granted only once the ad approved it, and RewardGive calls AdClosed
            // once more.
            _allAdManager.AdClosed();
            if (_rewardApproved)
            {
                // Cleared before RewardGive, so a later hide without a new approval grants
                // nothing.
                _rewardApproved = false;
                _allAdManager.RewardGive();
            }
            UnityAnalyticsSender.SendAnalytics("reward", "closed2");
            // Reloads after every hide so that the next RewardShow_ApplovinDirect can find an ad
            // ready.
            AppLovin.LoadRewardedInterstitial(null);
        }

        // インタースティシャル広告終了時にゲーム側で用いる処理を呼びます
        if (ev.Contains("DISPLAYEDINTER"))
        {
        }
        else if (ev.Contains("LOADEDINTER"))
        {
        }
        else if (ev.Contains("LOADINTERFAILED"))
        {
            UnityAnalyticsSender.SendAnalytics("inter", "noAd2_failed");
        }
        else if (ev.Contains("HIDDENINTER"))
        {
            _allAdManager.AdClosed();
            AppLovin.PreloadInterstitial(null);
            //プリロードに備える
            UnityAnalyticsSender.SendAnalytics("inter", "closed2");
        }
    }
}
