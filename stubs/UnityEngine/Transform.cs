// Stand-in for the Unity engine: the transform hierarchy (every GameObject has a RectTransform).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] private Transform _parent;
        [NonSerialized] internal readonly List<Transform> _children = new List<Transform>();
        [SerializeField] private Vector3 _localPosition;
        [SerializeField] private Quaternion _localRotation = Quaternion.identity;
        [SerializeField] private Vector3 _localScale = Vector3.one;

        public Transform parent { get { return _parent; } }

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

        /// <summary>
        /// Adds only the parent's position and ignores its rotation and scale, unlike Unity, which
        /// applies the parent's full transform.
        /// </summary>
        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.position + _localPosition; }
            set { _localPosition = _parent == null ? value : value - _parent.position; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
            _parent = newParent;
            if (newParent != null)
            {
                newParent._children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            EngineLoop.AwakeTree(gameObject);
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t._children.Find(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        [SerializeField] private Vector2 _anchoredPosition;

        public Vector2 anchoredPosition { get { return _anchoredPosition; } set { _anchoredPosition = value; } }
    }
}
