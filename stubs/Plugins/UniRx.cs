// Stand-in for UniRx (Reactive Extensions for Unity): Observable.Interval on the frame loop, Subscribe and ReactiveProperty.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public static class Observable
    {
        public static IObservable<long> Interval(TimeSpan period)
        {
            return new IntervalObservable((float)period.TotalSeconds);
        }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new ActionObserver<T>(onNext));
        }
    }

    public class ReactiveProperty<T> : IObservable<T>
    {
        private T _value;
        private readonly List<IObserver<T>> _observers = new List<IObserver<T>>();

        public ReactiveProperty(T initialValue)
        {
            _value = initialValue;
        }

        public T Value
        {
            get { return _value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value))
                    return;
                _value = value;
                foreach (var observer in _observers.ToArray())
                    observer.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            _observers.Add(observer);
            observer.OnNext(_value);
            return new ActionDisposable(() => _observers.Remove(observer));
        }
    }

    internal class ActionObserver<T> : IObserver<T>
    {
        private readonly Action<T> _onNext;

        public ActionObserver(Action<T> onNext)
        {
            _onNext = onNext;
        }

        public void OnNext(T value)
        {
            _onNext(value);
        }

        public void OnError(Exception error)
        {
            throw error;
        }

        public void OnCompleted()
        {
        }
    }

    internal class ActionDisposable : IDisposable
    {
        private Action _dispose;

        public ActionDisposable(Action dispose)
        {
            _dispose = dispose;
        }

        public void Dispose()
        {
            _dispose?.Invoke();
            _dispose = null;
        }
    }

    internal class IntervalObservable : IObservable<long>
    {
        private readonly float _period;

        public IntervalObservable(float period)
        {
            _period = period;
        }

        public IDisposable Subscribe(IObserver<long> observer)
        {
            var ticker = new Ticker(_period, observer);
            MainThreadDispatcher.Add(ticker);
            return new ActionDisposable(() => MainThreadDispatcher.Remove(ticker));
        }
    }

    internal class Ticker
    {
        private readonly float _period;
        private readonly IObserver<long> _observer;
        private float _elapsed;
        private long _count;

        public Ticker(float period, IObserver<long> observer)
        {
            _period = period;
            _observer = observer;
        }

        public void Advance(float deltaTime)
        {
            _elapsed += deltaTime;
            while (_elapsed >= _period)
            {
                _elapsed -= _period;
                _observer.OnNext(_count++);
            }
        }
    }

    internal class MainThreadDispatcher : MonoBehaviour
    {
        private static MainThreadDispatcher _instance;
        private readonly List<Ticker> _tickers = new List<Ticker>();

        public static void Add(Ticker ticker)
        {
            if (_instance == null)
            {
                var go = new GameObject("MainThreadDispatcher");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<MainThreadDispatcher>();
            }
            _instance._tickers.Add(ticker);
        }

        public static void Remove(Ticker ticker)
        {
            if (_instance != null)
                _instance._tickers.Remove(ticker);
        }

        private void Update()
        {
            foreach (var ticker in _tickers.ToArray())
            {
                if (_tickers.Contains(ticker))
                    ticker.Advance(Time.deltaTime);
            }
        }
    }
}
