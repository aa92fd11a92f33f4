// Stand-in for GoKit (tween library): Go.to tweens float properties by name on the frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
    private static Go _instance;
    private readonly List<GoTween> _tweens = new List<GoTween>();

    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        if (_instance == null)
        {
            var go = new GameObject("GoKit");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<Go>();
        }
        var tween = new GoTween(target, duration, config);
        _instance._tweens.Add(tween);
        return tween;
    }

    private void Update()
    {
        foreach (var tween in _tweens.ToArray())
        {
            if (tween.Step(Time.deltaTime))
                _tweens.Remove(tween);
        }
    }
}

public class GoTweenConfig
{
    internal readonly List<(string name, float endValue)> _props = new List<(string, float)>();
    internal Action<AbstractGoTween> _initHandler;
    internal Action<AbstractGoTween> _completeHandler;

    public GoTweenConfig floatProp(string propName, float endValue)
    {
        _props.Add((propName, endValue));
        return this;
    }

    public GoTweenConfig onInit(Action<AbstractGoTween> onInit)
    {
        _initHandler = onInit;
        return this;
    }

    public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
    {
        _completeHandler = onComplete;
        return this;
    }
}

public abstract class AbstractGoTween
{
}

public class GoTween : AbstractGoTween
{
    private readonly object _target;
    private readonly float _duration;
    private readonly GoTweenConfig _config;
    private float[] _startValues;
    private float _elapsed;

    public GoTween(object target, float duration, GoTweenConfig config)
    {
        _target = target;
        _duration = duration;
        _config = config;
    }

    internal bool Step(float deltaTime)
    {
        if (_startValues == null)
        {
            _config._initHandler?.Invoke(this);
            _startValues = _config._props.ConvertAll(p => (float)_target.GetType().GetProperty(p.name).GetValue(_target)).ToArray();
        }
        _elapsed = Math.Min(_elapsed + deltaTime, _duration);
        float t = _duration > 0f ? _elapsed / _duration : 1f;
        for (int i = 0; i < _startValues.Length; i++)
        {
            var prop = _config._props[i];
            _target.GetType().GetProperty(prop.name).SetValue(_target, _startValues[i] + (prop.endValue - _startValues[i]) * t);
        }
        if (_elapsed < _duration)
            return false;
        _config._completeHandler?.Invoke(this);
        return true;
    }
}
