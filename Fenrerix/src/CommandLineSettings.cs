/*
 * Parses the process command line into static settings that other code reads after Initialize has
 * run. Initialize walks the arguments and matches switches without regard to case. The switches
 * /u, /i, /p and /c each take the next argument as their value, with double quotes removed and
 * surrounding whitespace trimmed; /isclient and /configureserver are bare flags. A bad cache
 * folder is passed up to the caller, while any other error is wrapped, shown and logged, and the
 * settings parsed up to that point stay set.
 */
using System;

using Fenrerix;

namespace Fenrerix
{
    internal static class CommandLineSettings
    {
        /// <summary>
        /// Each setting keeps its default unless its switch appears; if a switch is repeated, the
        /// later value overwrites the earlier one.
        /// </summary>
        public static string Username = null;
        public static string ProjectFolder = null;
        public static string SettingsPath = null;
        public static string CacheFolder = null;
        public static bool IsClient = false;
        public static bool ConfigureServer = false;

        internal static void Initialize()
        {
            try
            {
                string[] cmdString = Environment.GetCommandLineArgs();
                // The first element is the executable path, so a length of one means there are no
                // switches to parse.
                if (cmdString.Length > 1)
                {
                    for (int i = 0; i < cmdString.Length; i++)
                    {
                        switch (cmdString[i].ToLower())
                        {
                            case "/u":
                                // ++i consumes the value so the loop does not treat it as a
                                // switch; if the switch is the last argument, the index runs past
                                // the array and the general catch below reports it.
                                Username = cmdString[++i].Replace("\"", "").Trim();
                                break;
                            case "/i":

                                string path = cmdString[++i].Replace("\"", "").Trim();

                                SettingsPath = path;
                                break;
                            case "/p":
                                ProjectFolder = cmdString[++i].Replace("\"", "").Trim();
                                break;
                            case "/c":
                                string folder = cmdString[++i].Replace("\"", "").Trim();
                                // The cache folder goes straight to CacheManager, which can throw
                                // InvalidCacheFolder; Program reads CacheFolder to know one was given.
                                CacheManager.CacheFolder = folder;
                                CacheFolder = folder;
                                break;
							case "/isclient":
								IsClient = true;
								break;
							case "/configureserver":
								ConfigureServer = true;
								break;
                        }
                    }
                }
            }
            catch (InvalidCacheFolder)
            {
                // Rethrown unwrapped so the caller sees the cache folder failure itself instead of
                // the generic wrapped message.
                throw;
            }
            catch (Exception ex)
            {
                PrtrackerException pe = new PrtrackerException("An error occured while processing command line arguments", ex);
                ExManager.DisplayException(pe);
                ExManager.LogException(pe);
            }
        }

        
        
    }

}
