/*
 * Shared driver over the in-process host. It starts the host once per test run, opens scenes and
 * clicks buttons, and then advances the engine loop so the UI reacts before the assertions run.
 * Wait polls a condition for up to 5 seconds and reports whether it became true; Shown, InScene
 * and Message build on it.
 */
using System;
using Example;
using Jalriren.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jalriren.Tests
{
    public static class Game
    {
        private static bool _started;

        public static void Start()
        {
            // The static flag means the host is started only once; every later call does nothing.
            if (!_started)
            {
                _started = true;
                Host.Start(Host.DefaultDataPath());
            }
        }

        public static void Open(string name)
        {
            Start();
            Host.Open(name);
            // 0.3 s of engine time lets the scene load and build its UI before the caller inspects
            // it.
            EngineLoop.RunFor(0.3f);
        }

        public static void Click(string name)
        {
            // A click on a missing or inactive button fails the test with that button's name.
            Assert.True(Host.Click(name), "no active button " + name);
            EngineLoop.RunFor(0.3f);
        }

        public static bool Wait(Func<bool> done)
        {
            return EngineLoop.RunUntil(done, 5f);
        }

        public static bool Shown(string text)
        {
            return Wait(() => Host.Show().Contains(text));
        }

        public static bool InScene(string name)
        {
            return Wait(() => SceneManager.GetActiveScene().name == name);
        }

        public static string Message()
        {
            // Fails when no confirm window shows up within the wait, instead of throwing on a null
            // component.
            Assert.True(Wait(() => WindowManager.instance.GetComponentInChildren<ConfirmWindow>() != null));
            return WindowManager.instance.GetComponentInChildren<ConfirmWindow>().message.text;
        }
    }
}
