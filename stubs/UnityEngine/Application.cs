// Stand-in for UnityEngine.Application (Unity engine): reachability (set by the host through
// Engine.Reachability), the data folder (environment variable GAME_DATA_DIR, default ~/.pinpuzzle-data),
// opened URLs (recorded in Device.Calls) and Quit (writes PlayerPrefs, as Unity does on quitting, and sets
// Engine.QuitRequested).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static NetworkReachability internetReachability
        {
            get { return Engine.Reachability; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".pinpuzzle-data");
                }
                path = Path.TrimEndingDirectorySeparator(Path.GetFullPath(path));
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            global::Device.Record("OpenURL " + url);
        }

        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.RequestQuit();
        }
    }
}
