// Stand-in for UniRx (Reactive Extensions for Unity): Observable.Interval on the frame loop, Subscribe and ReactiveProperty.
using System;
using System.Collections;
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

    public class ReactiveProperty<T>
    {
        /// <summary>
        /// Value is a plain field in this stub, so setting it notifies no one, unlike UniRx, where
        /// ReactiveProperty is itself observable and publishes each change to its subscribers.
        /// </summary>
        public T Value;

        public ReactiveProperty(T initialValue)
        {
            Value = initialValue;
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

    internal class IntervalObservable : IObservable<long>, IDisposable
    {
        private readonly float _period;
        private GameObject _runner;

        public IntervalObservable(float period)
        {
            _period = period;
        }

        public IDisposable Subscribe(IObserver<long> observer)
        {
            _runner = new GameObject("Interval");
            UnityEngine.Object.DontDestroyOnLoad(_runner);
            _runner.AddComponent<IntervalRunner>().StartCoroutine(Tick(observer));
            return this;
        }

        private IEnumerator Tick(IObserver<long> observer)
        {
            for (long i = 0; ; i++)
            {
                yield return new WaitForSeconds(_period);
                observer.OnNext(i);
            }
        }

        public void Dispose()
        {
            UnityEngine.Object.Destroy(_runner);
        }
    }

    internal class IntervalRunner : MonoBehaviour
    {
    }
}
