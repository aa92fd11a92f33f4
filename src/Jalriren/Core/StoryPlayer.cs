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

        public void Initialize(StoryVO storyVO, Dictionary<string, Texture2D> textures, Dictionary<string, GameObject> objects, Action onFinished)
        {
            _storyVO = storyVO;
            _objects = objects;
            _onFinished = onFinished;
            _sceneIndex = -1;
            _nextButton.onClick.RemoveAllListeners();
            _nextButton.onClick.AddListener(Next);
            SetActive(storyVO.story_bg_asset_bundle_path, true);
            Next();
        }

        private void Next()
        {
            if (_sceneIndex >= 0)
            {
                SetActive(_storyVO.sceneVOs[_sceneIndex].face_scene_asset_bundle_path, false);
            }
            _sceneIndex++;
            if (_sceneIndex >= _storyVO.sceneVOs.Count)
            {
                var onFinished = _onFinished;
                _onFinished = null;
                onFinished();
                return;
            }
            var sceneVO = _storyVO.sceneVOs[_sceneIndex];
            _text.text = sceneVO.text;
            SetActive(sceneVO.face_scene_asset_bundle_path, true);
        }

        private void SetActive(string bundleName, bool active)
        {
            GameObject go;
            if (bundleName != null && _objects.TryGetValue(bundleName, out go) && go != null)
            {
                go.SetActive(active);
            }
        }

        public void Dispose()
        {
            _nextButton.onClick.RemoveAllListeners();
            if (_objects != null)
            {
                foreach (var go in _objects.Values)
                {
                    if (go != null)
                    {
                        go.SetActive(false);
                    }
                }
            }
            _text.text = string.Empty;
            _onFinished = null;
        }
    }
}
