/*
 * Collects small helpers for colour conversion, logging at a chosen level, and a millisecond
 * timer.
 */
using System;
using UnityEngine;

namespace Jalriren.Util
{
    public static class Utils
    {
        public enum LogLevel
        {
            INFO,
            WARNING,
            ERROR
        }

        public static Color ConvertHexToColor(uint rgba)
        {
            // Reads a 0xRRGGBBAA value: 0xFF8000FF gives r 1, g about 0.502, b 0 and a 1. Red
            // needs no mask because only the top byte remains after the shift.
            return new Color((rgba >> 24) / 255f, (rgba >> 16 & 0xFF) / 255f, (rgba >> 8 & 0xFF) / 255f, (rgba & 0xFF) / 255f);
        }

        public static void LogError(string message, bool withStackTrace)
        {
            Log(message, LogLevel.ERROR, withStackTrace);
        }

        public static void Log(string message, LogLevel level, bool withStackTrace)
        {
            if (withStackTrace)
            {
                message += "\n" + Environment.StackTrace;
            }
            switch (level)
            {
                case LogLevel.ERROR:
                    Debug.LogError(message);
                    break;
                case LogLevel.WARNING:
                    Debug.LogWarning(message);
                    break;
                default:
                    Debug.Log(message);
                    break;
            }
        }

        public static int GetTimer()
        {
            // Cuts real time since startup down to whole milliseconds, so 1.2345 s gives 1234.
            return (int)(Time.realtimeSinceStartup * 1000f);
        }
    }
}
