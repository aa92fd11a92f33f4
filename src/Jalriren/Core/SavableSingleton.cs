/*
 * Gives a subclass one lazily created instance, read from a JSON file named after the type in the
 * app's base directory, or built fresh when that file does not exist. Save writes the object back
 * to the same file with LitJson.
 */
using LitJson;
using System;
using System.IO;

namespace Jalriren.Core
{
    public class SavableSingleton<T> where T : SavableSingleton<T>, new()
    {
        private static T _instance;

        private static string FilePath
        {
            get { return Path.Combine(AppContext.BaseDirectory, typeof(T).Name + ".json"); }
        }

        public static T Instance
        {
            get
            {
                if (_instance == null)
                    _instance = File.Exists(FilePath) ? JsonMapper.ToObject<T>(File.ReadAllText(FilePath)) : new T();
                return _instance;
            }
        }

        public void Save()
        {
            File.WriteAllText(FilePath, JsonMapper.ToJson(this));
        }
    }
}
