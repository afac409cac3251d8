/*
 * Decides when ads may run and routes reward results back into the game. Interstitials must pass
 * two gates in order: no ad currently showing (IsAdShowing), and more than interWaitTime seconds
 * since the last one. Before that, stage clears in worlds 1 and 2 are thinned to every third or
 * every second clear, using counters kept in PlayerPrefs. Rewarded requests record the requested
 * reward in currentRewardType, and RewardGive later reads it to pick the grant. AdShowPreparation
 * mutes audio and sets IsAdShowing before a show; AdClosed restores audio at once and clears the
 * flag one real second later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
//全体の広告管理 
public class AllAdManager : SingletonMonoBehaviourWithDestroy<AllAdManager>
{

    /// <summary>
    /// Cached from MoPubAdManager.Instance in OnEnable; every banner, interstitial and rewarded
    /// request goes through it.
    /// </summary>
    MoPubAdManager _mopubAdManager;


    /// <summary>
    /// Retries since the last clear; held only in memory, so it restarts at 0 with the app, unlike
    /// the PlayerPrefs counters.
    /// </summary>
    int missCount = 0;
    /// <summary>
    /// True from AdShowPreparation until one real second after AdClosed; canAdShow refuses
    /// interstitial and rewarded requests while it is set.
    /// </summary>
    public bool IsAdShowing;
    /// <summary>
    /// Minimum seconds between interstitials. Because lastInterShownTime starts at 0, none passes
    /// in the first 10 seconds after startup.
    /// </summary>
    int interWaitTime = 10;//秒
    /// <summary>
    /// Time.realtimeSinceStartup when canInterShow last passed, recorded at the check rather than
    /// when an ad actually appears.
    /// </summary>
    float lastInterShownTime = 0;
    bool volumeOff;



    private void OnEnable()
    {
        _mopubAdManager = MoPubAdManager.Instance;
    }
    // Start is called before the first frame update
    void Start()
    {

        //Facebookの初期化
        Facebook.Unity.FB.Init(delegate
        {
            // ActivateApp runs only after the SDK reports through this callback that it
            // initialized.
            if (Facebook.Unity.FB.IsInitialized)
            {
                print("FB初期化された。activateする");
                Facebook.Unity.FB.ActivateApp();
            }
            else
            {
                print("初期化できなかったよ");
            }
        }, null);

    }


    //広告表示前準備 消音とか
    public void AdShowPreparation()
    {
        // Mutes every AudioSource at once; AdClosed sets the volume back to 1, not to any earlier
        // level.
        AudioListener.volume = 0;
        Instance.IsAdShowing = true;
    }





    // =======================アドメニューからモプーの機能
    public void ShowBanner()
    {
        // Only showing is gated by this check; HideBanner and DestroyBanner always pass through.
        if (LevelLockChecker.IsNotAdEnabled())
        {
            print("IsNotAdEnabled");
            return;
        }
        _mopubAdManager.BannerShow();
    }
    public void HideBanner()
    {
        _mopubAdManager.BannerHide();
    }
    public void DestroyBanner()
    {
        _mopubAdManager.BannerDestroy();
    }





    //必ず表示するインタースティシャル
    public void ShowInterstitial_Must()
    {
        print("インター いきます");
        //ストア用のインター非表示
        if ((SpriteSlicer2DDemoManager.Instance) && SpriteSlicer2DDemoManager.Instance.StoreShowing)
        {
            print("購入中なんでインタースティシャルはださない");
            return;
        }
        // Because && short-circuits, canInterShow runs only when no ad is showing, so the
        // timestamp and counters are untouched while an ad is up.
        if (canAdShow() && canInterShow())
        {
            _mopubAdManager.InterShow();
        }
    }

    /*クリア後のインタースティシャル */

    //クリア後のインタースティシャル-ケース1 連続クリアで、x回に一度出す
    public void ShowInterstitialOnceTo2Times()
    {
        print("クリア後のインタースティシャル 2回に一度出す");
        // A clear also ends the retry streak counted by RetryAndInterstitialCheck.
        missCount = 0;
        // The count survives restarts; e.g. stored 3 becomes 4, and 4 % 2 == 0 asks for an
        // interstitial, while 5 on the next clear does not.
        int count = PlayerPrefs.GetInt("Count_ShowInterstitialOnceTo2Times", 0);
        count++;
        PlayerPrefs.SetInt("Count_ShowInterstitialOnceTo2Times", count);
        if (count % 2 == 0)
        {
            ShowInterstitial_Must();
        }
    }

    public void ShowInterstitialOnceTo3Times()
    {
        print("クリア後のインタースティシャル 3回に一度出す");
        missCount = 0;
        // Same flow with its own key: counts 3, 6 and 9 ask for an interstitial.
        int count = PlayerPrefs.GetInt("Count_ShowInterstitialOnceTo3Times", 0);
        count++;
        PlayerPrefs.SetInt("Count_ShowInterstitialOnceTo3Times", count);
        if (count % 3 == 0)
        {
            ShowInterstitial_Must();
        }
    }


    public void RetryAndInterstitialCheck()
    {
        // Every fifth retry (5, 10, 15) sets the free-hint alert flag to 1; nothing in this class
        // clears it.
        missCount++;
        print(missCount + "回目のリトライ");

        //5回に一度アラート表示
        if (missCount % 5 == 0)
        {
            PlayerPrefs.SetInt("flag_ShowAlert_FreeHint", 1);
        }

    }





    //=======================広告を出すタイミング-ステージクリア

    public void StageCleared()
    {

        print("シーン移動時は念のためIsAdShowingをfalseに");
        // Cleared first so that a flag left over from the previous scene cannot make canAdShow
        // block this clear's interstitial.
        IsAdShowing = false;

        print("クリア後のインタースティシャル&ミスカウントのリセット");
        missCount = 0;

        //今回クリアしたシーンでのインタースティシャルを入れこむ
        var preStageName = LevelLockChecker.PreSceneName;
        // The world is the x component of the vector derived from the previous scene name: world 1
        // asks every third clear, world 2 every second clear, and any other value asks every time.
        var preLevel = LevelLockChecker.StageIndexVecFromStageName(preStageName);
        var preWorld = preLevel.x;

        switch (preWorld)
        {
            case 1:
                //クリア後のインタースティシャル-ケース1 連続クリアで、〇回に一度出す
                ShowInterstitialOnceTo3Times();
                break;
            case 2:
                ShowInterstitialOnceTo2Times();
                break;
            default:
                //ステージクリア後1回目は必ずだす
                ShowInterstitial_Must();
                break;
        }

    }


    //===========================リワード広告を作る==========================
    /*交換か、リワードで獲得できる報酬は四種類、
    ヒント獲得
    タイム増に
    ステージスキップ
    ワンアンロック*/
    //それぞれメソッドを作る → メソッド内で報酬をリワードモードに当てる 
    //それを交換箇所で呼び出す
    //リワードが獲得できたら、以下の報酬付与のメソッドを呼ぶ。

    public void ShowAdReward_Hint()
    {
        print("リワード いきます _hint");
        // The type is recorded before canAdShow runs, so it changes even when the ad is refused;
        // RewardGive grants whichever type was set last.
        currentRewardType = RewardType.Hint;
        if (canAdShow())
        {
            _mopubAdManager.RewardShow();
            UnityAnalyticsSender.SendAnalytics("reward_hint", "request");
        }
    }

    public void ShowAdReward_TimeUnlock()
    {
        print("リワード いきます _timeUnlock");
        currentRewardType = RewardType.TimeUnlock;
        if (canAdShow())
        {
            _mopubAdManager.RewardShow();
            UnityAnalyticsSender.SendAnalytics("reward_timeunlock", "request");
        }
    }

    public void ShowAdReward_Skip()
    {
        print("リワード いきます _skip");
        currentRewardType = RewardType.Skip;
        if (canAdShow())
        {
            _mopubAdManager.RewardShow();
            UnityAnalyticsSender.SendAnalytics("reward_skip", "request");
        }
    }

    public void ShowAdReward_OneUnlock()
    {
        print("リワード いきます _oneUnlock");
        currentRewardType = RewardType.OneUnlock;
        if (canAdShow())
        {
            _mopubAdManager.RewardShow();
            UnityAnalyticsSender.SendAnalytics("reward_oneunlock", "request");
        }
    }





    //================条件式（必ずだすインターと、リワードのコール前に使用）
    bool canAdShow()
    {
        print("広告再生中につきキャンセル");
        // Returns false while an ad is showing, and for one second after it closes.
        return !this.IsAdShowing;
    }

    bool canInterShow()
    {
        // Uses unscaled time, so Time.timeScale cannot stretch the gap; e.g. last shown at 30.0
        // and now 38.5 gives 8.5, which is not above 10, so this call returns false.
        float timePassed = Time.realtimeSinceStartup - lastInterShownTime;
        if (timePassed > interWaitTime)
        {
            print(interWaitTime + "秒以内にインターは出ていない");
            // The timestamp moves as soon as the check passes, whether or not an ad is then
            // available to show.
            lastInterShownTime = Time.realtimeSinceStartup;
            return true;
        }
        else
        {
            print(interWaitTime + "x秒以内にインターが出ているのでスルー");
            //最後の広告から規定秒数以内のクリアは、インターカウントしない
            PlayerPrefs.SetInt("Count_ShowInterstitialOnceTo2Times", -1);
            PlayerPrefs.SetInt("Count_ShowInterstitialOnceTo3Times", -1);
            return false;
        }
    }

    //=============================================================
    /// <summary>
    /// 報酬生成
    /// 
    /// 以下のメソッドは、広告のプラグイン内から呼びだされる。
    /// プラグインでは広告、インター、リワードの表示タイムのたびにこのメソッドへの連絡を行っている。
    /// 
    /// </summary>
    RewardType currentRewardType;

    public void RewardGive()
    {
        // Loading is ended and AdClosed runs before the grant, so volume and the IsAdShowing timer
        // are handled for every reward type.
        print("報酬を与える");
        //忘れないように、ここでloadを終了を伝えておく
        if (HintManager.Instance)
        {
            HintManager.Instance.LoadFinish();
        }

        //ここでコールバックを走らせましょう。
        AdClosed();
        //報酬内容の区分け　(RewardTypeは報酬メソッド設定時に設定済み。
        switch (currentRewardType)
        {
            case RewardType.Hint:
                RewardGive_Hint();
                break;
            case RewardType.TimeUnlock:
                RewardGive_TimeUnlock();
                break;
            case RewardType.Skip:
                RewardGive_Skip();
                break;
            case RewardType.OneUnlock:
                RewardGive_OneUnlock();
                break;
        }
        //解析送る
        // dict is a shared field reused on every call; it sends the enum as an integer 0 to 3.
        dict["reward_give"] = (int)currentRewardType;
        Analytics.CustomEvent("RewardEvent", dict);

    }

    /// <summary>
    /// Reused by RewardGive on every call; the shown code writes only the reward_give key.
    /// </summary>
    Dictionary<string, object> dict = new Dictionary<string, object>();
    public void RewardGive_Hint()
    {
        print("RewardGive_Hint");
        HintManager.Instance.GetHint(1);
    }
    public void RewardGive_TimeUnlock()
    {
        print("RewardGive_TimeUnlock");
        TimeKeeper.Instance.FinishTimer();
    }
    public void RewardGive_Skip()
    {
        print("RewardGive_Skip");
        //リワードでスキップ時は、クリアしたことにして、次の問題に進む
        LevelLockChecker.UnlockNextStageStatus();
        // The next stage is unlocked before the scene changes, so the skipped stage counts as
        // cleared.
        SpriteSlicer2DDemoManager.Instance.NextScene_Direct();

    }
    public void RewardGive_OneUnlock()
    {
        print("RewardGive_OneUnlock");
        OneUnlockManager.Instance.OneUnlock();

    }

    /// <summary>
    /// RewardGive sends the values 0 to 3, taken in declaration order, to analytics, so reordering
    /// the members changes the reported numbers.
    /// </summary>
    private enum RewardType
    {
        Hint,
        TimeUnlock,
        Skip,
        OneUnlock
    }


    //======================================================
    //モプーの広告が終了した時に呼ばれるcallback
    public void AdClosed()
    {
        print("広告が終了しました");
        // The flag stays true for one more real second, so canAdShow keeps refusing requests in
        // that window, while volume returns immediately.
        StartCoroutine(_adShowingFalse());
        AudioListener.volume = 1;
    }

    IEnumerator _adShowingFalse()
    {
        print("1秒待つ");
        // WaitForSecondsRealtime ignores Time.timeScale, so the delay still ends while the game is
        // paused.
        yield return new WaitForSecondsRealtime(1);
        print("1秒たったのでIsAdShowing = false");
        IsAdShowing = false;
    }
}
