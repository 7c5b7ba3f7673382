/*
 * Holds a static string-lookup delegate that stays null until something assigns it.
 */
using System;

namespace NetFrame.Tcp
{
    public class PublicInfo
    {
        public static Func<string, string> GetLauncherStrHandle;
    }
}
