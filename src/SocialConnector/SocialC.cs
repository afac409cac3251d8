/*
 * Shares a message and an image file through SocialConnector.Share, from four coroutines started
 * by the underscore button methods. Each variant builds its text and makes sure image.png under
 * persistentDataPath holds a picture: a fresh screenshot, a PNG of the toplast texture, or
 * whatever file is already there. The in-game variants hide the banner through AllAdManager while
 * they work. Instance points at the most recently awakened SocialC.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace SocialConnector
{
    /// <summary>
    /// UIパーツでメッセージをシェアできるクラス
    /// </summary>
    public class SocialC : MonoBehaviour
    {

        [SerializeField] Texture2D toplast;
        public static SocialC Instance;

        // ツイートするメッセージ
        string text;
        string URL;
        void Start()
        {
        }

        // スクリーンショット画像のパス
        private string imagePath
        {
            get
            {
                // On mobile, CaptureScreenshot with a bare file name writes under
                // persistentDataPath, which is where this path points.
                return Application.persistentDataPath + "/image.png";
            }
        }
        private void Awake()
        {
            Instance = this;
        }

        // Twitterにメッセージを送信する
        public void _share()
        {
            StartCoroutine(Share());
        }

        public void _shareForTitle()
        {
            StartCoroutine(ShareForTitle());
        }
        public void _shareForCleared()
        {
            StartCoroutine(ShareForCleared());
        }
        public void _shareForEdit(bool isCleared)
        {
            StartCoroutine(ShareForEdit(isCleared));
        }

        public IEnumerator Share()
        {


            adHide();
            //スクショ撮る
            ScreenCapture.CaptureScreenshot("image.png");
            // The capture happens at the end of the frame, so the banner is shown again only after
            // this wait and stays out of the image.
            yield return new WaitForEndOfFrame();
            adShow();

            var message = string.Empty;

            // For any other system language the message stays empty, and the hashtag and links are
            // still added.
            if (Application.systemLanguage == SystemLanguage.English)
            {
                message = "I love Slash Pong!";
            }
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                message = "すらぽん！をプレイしてるよ ";
            }




            text = message + "\n #SlashPong\n [Android] https://goo.gl/pyVom1 \n [iOS] https://goo.gl/DhWRry ";


            print("shareする");
            // Waits one real second, unaffected by Time.timeScale, before sharing.
            yield return new WaitForSecondsRealtime(1);
            SocialConnector.Share(text, URL, imagePath);
        }

        public IEnumerator ShareForCleared()
        {
            // No screenshot is taken here, so the shared image is whatever image.png was last
            // written, by an earlier capture or by ShareForTitle.
            adHide();

            text = "Stage" + LevelLockChecker.PreSceneName + " #SlashPong \n  [iOS]https://goo.gl/SydbPr \n [Android]https://goo.gl/f5sJLg";
            print(text);

            yield return new WaitForSeconds(0);
            SocialConnector.Share(text, URL, imagePath);

            adShow();
        }
        public IEnumerator ShareForEdit(bool isCleared)
        {
            adHide();

            // A cleared edit stage reuses the existing image.png instead of capturing a new one.
            if (!isCleared)
            {
                //スクショ撮る
                ScreenCapture.CaptureScreenshot("image.png");
                yield return new WaitForEndOfFrame();
            }

            if (UserStageManager.Instance)
            {
                var stage_id = UserStageManager.Instance.CurrentStageID;

                var isReleased = UserStageManager.Instance.CurrentIsReleased;

                // The stage ID is included only when it is non-empty and the stage is released;
                // e.g. an unreleased stage shares just the hashtag.
                if (stage_id.Length != 0 && isReleased)
                {
                    text = "STAGE ID : " + stage_id + "\n #SlashPong";
                }
                else
                {
                    text = "#SlashPong";
                }
            }
            else
            {
                text = "#SlashPong";
            }

            print(text);

            yield return new WaitForSeconds(0);
            SocialConnector.Share(text, URL, imagePath);

            adShow();
        }


        /// <summary>
        /// File.WriteAllBytes overwrites any earlier screenshot before sharing; EncodeToPNG
        /// requires toplast to be a readable texture.
        /// </summary>
        public IEnumerator ShareForTitle()
        {
            //toplastをアセットから持ってきて,画像(PNG)に変換してファイルに保存
            File.WriteAllBytes(imagePath, toplast.EncodeToPNG());
            yield return new WaitForEndOfFrame();

            text = "We love #SlashDots\n  [iOS]https://goo.gl/SydbPr \n [Android]https://goo.gl/f5sJLg";
            yield return new WaitForSeconds(0);
            SocialConnector.Share(text, URL, imagePath);
        }

        void adHide()
        {
            // Both banner helpers do nothing when no AllAdManager exists, so sharing still works
            // in scenes without ads.
            if (AllAdManager.Instance)
            {
                AllAdManager.Instance.HideBanner();
            }
        }
        void adShow()
        {
            if (AllAdManager.Instance)
            {
                AllAdManager.Instance.ShowBanner();
            }
        }

    }
}
