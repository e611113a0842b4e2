// Stand-in for the Unity engine: Screen, Application, SystemLanguage and Debug.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Screen
    {
        // Host: settable; 480 x 320 windowed by default.
        public static int width { get; set; } = 480;
        public static int height { get; set; } = 320;
        public static bool fullScreen { get; set; }

        internal static void Reset()
        {
            width = 480;
            height = 320;
            fullScreen = false;
        }
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        French,
        German,
        Italian,
        Portuguese,
        Russian,
        Spanish
    }

    public static class Application
    {
        // Host: settable; defaults to the machine's UI culture.
        public static SystemLanguage systemLanguage { get; set; } = MachineLanguage();

        /// <summary>
        /// Only prints the URL to standard error; Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.Error.WriteLine("Application.OpenURL: " + url);
        }

        internal static void Reset()
        {
            systemLanguage = MachineLanguage();
        }

        private static SystemLanguage MachineLanguage()
        {
            switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "fr": return SystemLanguage.French;
                case "es": return SystemLanguage.Spanish;
                case "it": return SystemLanguage.Italian;
                case "de": return SystemLanguage.German;
                case "ru": return SystemLanguage.Russian;
                case "pt": return SystemLanguage.Portuguese;
                case "zh": return SystemLanguage.Chinese;
                default: return SystemLanguage.English;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }
}
