/*
 * Plays a story as an overlay on top of the current scene. storyPlay shows the overlay, remembers
 * the BGM that is playing and collects the distinct asset bundle paths the story needs. It loads
 * those bundles in two chained async calls and hands the typed results to StoryPlayer. A story
 * ends through the player's completion callback or through the skip button; both hide the overlay,
 * call Dispose and run the caller's callback. Dispose clears the path lists, the player and the
 * skip wiring, then restores the remembered BGM. The path lists, skip handler and cached BGM are
 * instance state that belongs to one story at a time.
 */
using Jalriren.Core.AssetBundle;
using Jalriren.SceneController;
using Jalriren.VO;

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Jalriren.Core
{
    public class StoryManager : MonoBehaviour
    {
		[SerializeField] private GameObject _backgroundPanelGO;
		[SerializeField] private GameObject _skipButtonGO;
		[SerializeField] private StoryPlayer _storyPlayer;

		private GameObject _storySceneContentGO;
		/// <summary>
		/// Filled on the first read of Instance and reused after that.
		/// </summary>
		private static StoryManager _instance;

        /// <summary>
        /// Bundle paths for the current story; Dispose empties them so the next story starts from
        /// an empty list.
        /// </summary>
        private List<string> _loadAssetBundleNameListTexture2D = new List<string>();
        private List<string> _loadAssetBundleNameListFaceScene = new List<string>();
        private List<string> _loadAssetBundleNameListBackGroundGO = new List<string>();

        /// <summary>
        /// The BGM name that was playing when the story started; RestoreBGM resumes it, and an
        /// empty value makes RestoreBGM stop all BGM instead.
        /// </summary>
        private String _cachedBGMName;

        /// <summary>
        /// Searches App's hierarchy for the object named "StoryManager" and caches its component;
        /// Unity's null check is true for a destroyed object, so the search runs again once the
        /// cached object is gone.
        /// </summary>
        public static StoryManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = App.Instance.FindDeep("StoryManager", true).GetComponent<StoryManager>();
                return _instance;
            }
        }

        /// <summary>
        /// Resolves to the same named object as Instance; FadeOut and FadeIn switch its active
        /// state to show and hide the whole overlay.
        /// </summary>
        private GameObject StorySceneContentGO
        {
            get
            {
                if (_storySceneContentGO == null)
                    _storySceneContentGO = App.Instance.FindDeep("StoryManager", true);
                return _storySceneContentGO;
            }
        }

        /// <summary>
        /// Holds the action that runs when a skip goes through; Dispose replaces it with an empty
        /// action rather than null.
        /// </summary>
        private event Action onSkipButtonClick;

        /// <summary>
        /// The texture list is loaded first and the face-scene list inside its callback, so
        /// StoryPlayer receives both dictionaries together. storyVO is a captured local: the
        /// completion and skip paths set it to null, which the inner callback checks.
        /// </summary>
        public void storyPlay(StoryVO storyVO, System.Action callback = null)
        {
            // Despite its name, FadeOut activates the overlay and tweens its alpha up to 1.
            FadeOut();

			this._cachedBGMName = SoundManager.Instance.bgmPlayer.playingBGMName;

            foreach (SceneVO sceneVO in storyVO.sceneVOs)
            {
                if (!string.IsNullOrEmpty(sceneVO.face_scene_asset_bundle_path))
                {
                    _loadAssetBundleNameListFaceScene.Add(sceneVO.face_scene_asset_bundle_path);
                }
            }

			// After App.core.changeBackGroundTime has passed, bg_code 3 becomes 4. The passed
			// StoryVO is changed in place, so later readers of this object also see 4.
			if(storyVO.bg_code == 3 && DateTime.Now > App.core.changeBackGroundTime)
		    {
				storyVO.bg_code = 4;
			}

            //History_1 story_type == 4 が 真夜中の編集部 であり、特別な演出で BG を読み出すため除外します。
            if (!string.IsNullOrEmpty(storyVO.story_bg_asset_bundle_path) && storyVO.story_type != 4)
            {
                _loadAssetBundleNameListFaceScene.Add(storyVO.story_bg_asset_bundle_path);
            }

            // Removes duplicates so a bundle is requested only once; for example, three scenes
            // that share path "a" produce one entry for "a".
            _loadAssetBundleNameListTexture2D = _loadAssetBundleNameListTexture2D.Distinct().ToList();
            _loadAssetBundleNameListFaceScene = _loadAssetBundleNameListFaceScene.Distinct().ToList();

            AssetBundleManager.Instance.LoadAssetsAsync(_loadAssetBundleNameListTexture2D.ToArray(), faceIconDictionary =>
            {
                AssetBundleManager.Instance.LoadAssetsAsync(_loadAssetBundleNameListFaceScene.ToArray(), faceSceneDictionary =>
                {
                    // A story skipped while its bundles loaded is not played.
                    if (storyVO == null) return;
                    // The values are cast with `as`, so an asset of another type becomes a null
                    // entry instead of throwing.
                    Dictionary<string, Texture2D> faceIconDictionaryByTextrue2D = faceIconDictionary.ToDictionary(keyValue => keyValue.Key, keyValue => keyValue.Value as Texture2D);
                    Dictionary<string, GameObject> faceSceneDictionaryByGameObject = faceSceneDictionary.ToDictionary(keyValue => keyValue.Key, keyValue => keyValue.Value as GameObject);
                    
                    // On completion the overlay fades out and Dispose runs before the caller's
                    // callback, so the callback sees the story state already cleared and the BGM
                    // already restored.
                    _storyPlayer.Initialize(storyVO, faceIconDictionaryByTextrue2D, faceSceneDictionaryByGameObject, () =>
                    {
                        storyVO = null;
                        FadeIn();
                        Dispose();
						if(callback != null)callback();
                    });
			    }, true);
            }, true);

            // The skip button is wired immediately, so the player can skip before the bundles
            // finish loading; a skip clears storyVO as the normal end does.
            OnClickSkipButton(() => { storyVO = null; if (callback != null) callback(); }, storyVO.skip_dialog_flg);
		}

        /// <summary>
        /// RestoreBGM runs before _cachedBGMName is emptied because it reads that name.
        /// </summary>
        protected virtual void Dispose()
        {
            _loadAssetBundleNameListTexture2D.Clear();
            _loadAssetBundleNameListFaceScene.Clear();
            _storyPlayer.Dispose();
            _skipButtonGO.GetComponent<Button>().onClick.RemoveAllListeners();
            onSkipButtonClick = () => { };
			RestoreBGM();
			_cachedBGMName = string.Empty;
        }

        /// <summary>
        /// Stores the callback for SkipAction and replaces any earlier click listener. With
        /// skip_dialog_flg set, a click opens a yes/no modal and only the yes answer skips;
        /// otherwise the click skips at once.
        /// </summary>
        private void OnClickSkipButton(System.Action callback, bool skip_dialog_flg)
        {
            this.onSkipButtonClick = callback;
            
			var button = _skipButtonGO.GetComponent<Button>();
            button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => 
			{
                if (skip_dialog_flg)
                {
                    WindowManager.OpenWithModal(
                    YesNoWindow.Build(
                    "確認",
                    "新しい機能の説明です。\n説明をスキップしますか？",
                    () =>
                    {
                        SkipAction();
                    },
                    null,
                    "はい",
                    "いいえ",
                    true
                    ),true);
                }
                else
                {
                    SkipAction();
                }
			});
		}

        /// <summary>
        /// The fade starts first, then the stored skip callback runs, then Dispose tears down the
        /// player and the skip listeners. Because of this, later clicks do nothing until the next
        /// storyPlay wires the button again.
        /// </summary>
        private void SkipAction()
        {
            FadeIn();

            if (this.onSkipButtonClick != null)
                this.onSkipButtonClick();

            this.Dispose();
        }

		/// <summary>
		/// Tweens alpha to 0 over 0.5 s and deactivates the overlay only when the tween completes,
		/// so the content stays visible while it fades.
		/// </summary>
		private void FadeIn()
		{
			GoTweenConfig config = new GoTweenConfig();
			CanvasGroup background = StoryManager.Instance.GetComponent<CanvasGroup>();

			config.floatProp("alpha", 0f);
			config.onComplete ((tween) => 
			{
				background.alpha = 0f;
				StorySceneContentGO.SetActive(false);
			});

			Go.to (background, 0.5f, config);
		}

		/// <summary>
		/// Activates the overlay before the tween starts, and onInit forces alpha to 0, so the
		/// overlay always fades from transparent to opaque over 0.5 s.
		/// </summary>
		private void FadeOut()
		{
			GoTweenConfig config = new GoTweenConfig ();
			CanvasGroup background = StoryManager.Instance.GetComponent<CanvasGroup> ();

			StorySceneContentGO.SetActive (true);
			config.onInit ((tween) => 
			{
				background.alpha = 0f;
			});
			config.floatProp ("alpha", 1f);
			config.onComplete ((tween) => 
			{
				background.alpha = 1f;
			});

			Go.to (background, 0.5f, config);
		}

        /// <summary>
        /// Handles three cases: an empty name stops all BGM, a name that is not playing is started
        /// again, and a name that is already playing is left alone so the track does not restart.
        /// </summary>
        void RestoreBGM()
        {
            if (_cachedBGMName == string.Empty)
            {
                SoundManager.Instance.bgmPlayer.StopAll();
            }
            else if (!SoundManager.Instance.bgmPlayer.IsPlaying(_cachedBGMName))
            {
                SoundManager.Instance.PlayBGM(_cachedBGMName);
            }
        }
    }
}
