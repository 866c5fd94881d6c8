// Stand-in for Unity's Application, Screen, Debug and Handheld (UnityEngine): an Android phone in portrait
// (1080x1920), version "1.0", the OS culture's language; Quit() tells the host (EngineHost.QuitRequested);
// the log goes to stderr (an exception as a line starting "Exception:").
using System;
using System.Globalization;

namespace UnityEngine
{
    public class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static string version
        {
            get { return "1.0"; }
        }

        public static string productName
        {
            get { return "AirHockey"; }
        }

        public static string identifier
        {
            get { return "com.airhockey.game"; }
        }

        public static NetworkReachability internetReachability
        {
            // This is always reachable. Unity reports the device's actual network state.
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        /// <summary>
        /// It starts at 0, unlike Unity, where the default is -1.
        /// </summary>
        public static int targetFrameRate { get; set; }

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only Chinese and English are told apart. Any other language, which Unity would
                // name, gives Unknown.
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "zh":
                        return SystemLanguage.Chinese;
                    case "en":
                    case "iv":
                        // the invariant culture too
                        return SystemLanguage.English;
                    default:
                        return SystemLanguage.Unknown;
                }
            }
        }

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }

        // The phone would open the browser or the store; here it is logged.
        public static void OpenURL(string url)
        {
            Debug.Log("[app] OpenURL " + url);
        }
    }

    public sealed class Screen
    {
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public class Debug
    {
        public static void Log(object message)
        {
            Write(Text(message));
        }

        public static void LogWarning(object message)
        {
            Write("Warning: " + Text(message));
        }

        public static void LogError(object message)
        {
            Write("Error: " + Text(message));
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: " + exception);
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        private static void Write(string line)
        {
            Console.Error.WriteLine(line);
        }
    }

    public class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("[phone] vibrate");
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        Unknown = 42
    }
}
