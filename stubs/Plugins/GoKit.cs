// Stand-in for GoKit (tween library): Go.to tweens float properties or fields by name on the frame loop.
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
    internal readonly List<(string name, float endValue, bool isRelative)> _props = new List<(string, float, bool)>();
    internal Action<AbstractGoTween> _initHandler;
    internal Action<AbstractGoTween> _completeHandler;

    public GoTweenConfig floatProp(string propName, float endValue, bool isRelative = false)
    {
        _props.Add((propName, endValue, isRelative));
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
            _startValues = _config._props.ConvertAll(p => GetValue(p.name)).ToArray();
        }
        _elapsed = Math.Min(_elapsed + deltaTime, _duration);
        float t = _duration > 0f ? _elapsed / _duration : 1f;
        for (int i = 0; i < _startValues.Length; i++)
        {
            var prop = _config._props[i];
            float end = prop.isRelative ? _startValues[i] + prop.endValue : prop.endValue;
            SetValue(prop.name, _startValues[i] + (end - _startValues[i]) * t);
        }
        if (_elapsed < _duration)
            return false;
        _config._completeHandler?.Invoke(this);
        return true;
    }

    private float GetValue(string name)
    {
        var property = _target.GetType().GetProperty(name);
        return (float)(property != null ? property.GetValue(_target) : _target.GetType().GetField(name).GetValue(_target));
    }

    private void SetValue(string name, float value)
    {
        var property = _target.GetType().GetProperty(name);
        if (property != null)
            property.SetValue(_target, value);
        else
            _target.GetType().GetField(name).SetValue(_target, value);
    }
}
