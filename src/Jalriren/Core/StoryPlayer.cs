/*
 * Plays a story as a sequence of scenes. Initialize shows the background and the first scene, and
 * each click of the next button replaces the text and face object with the following scene. Moving
 * past the last scene calls onFinished, and Dispose removes the wiring and the objects it created.
 */
using System;
using System.Collections.Generic;
using Jalriren.VO;
using UnityEngine;
using UnityEngine.UI;

namespace Jalriren.Core
{
    public class StoryPlayer : MonoBehaviour
    {
        [SerializeField] private Text _text;
        [SerializeField] private Button _nextButton;

        private StoryVO _storyVO;
        private Dictionary<string, GameObject> _objects;
        private Action _onFinished;
        private int _sceneIndex;
        private GameObject _background;
        private GameObject _faceScene;

        public void Initialize(StoryVO storyVO, Dictionary<string, Texture2D> textures, Dictionary<string, GameObject> objects, Action onFinished)
        {
            _storyVO = storyVO;
            _objects = objects;
            _onFinished = onFinished;
            // The index starts at -1 so the Next call below moves to scene 0. With three scenes,
            // two clicks show scenes 1 and 2 and the third click finishes; with no scenes,
            // onFinished runs at once.
            _sceneIndex = -1;
            // Clearing first keeps a reused player from advancing twice per click.
            _nextButton.onClick.RemoveAllListeners();
            _nextButton.onClick.AddListener(Next);
            _background = Show(storyVO.story_bg_asset_bundle_path);
            Next();
        }

        private void Next()
        {
            Destroy(_faceScene);
            _sceneIndex++;
            if (_sceneIndex >= _storyVO.sceneVOs.Count)
            {
                _onFinished();
                return;
            }
            var sceneVO = _storyVO.sceneVOs[_sceneIndex];
            _text.text = sceneVO.text;
            _faceScene = Show(sceneVO.face_scene_asset_bundle_path);
        }

        private GameObject Show(string bundleName)
        {
            GameObject asset;
            // A null or unknown path gives null, so a scene without a face object shows only text.
            return bundleName != null && _objects.TryGetValue(bundleName, out asset) ? Instantiate(asset, transform) : null;
        }

        public void Dispose()
        {
            _nextButton.onClick.RemoveAllListeners();
            Destroy(_faceScene);
            Destroy(_background);
            _text.text = string.Empty;
            _onFinished = null;
        }
    }
}
