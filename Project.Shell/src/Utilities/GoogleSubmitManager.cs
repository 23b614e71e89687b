/*
 * Resolves the track source and URL argument at startup and exposes both as public static fields
 * that other code, such as CustomUpdateHelper, reads directly. AnalysisStartupArguments loads both
 * values from application settings. An optional track.txt beside the executable can override them,
 * and the override is saved back to settings. Any value still empty is then replaced with a
 * default, and urlArgument is handed to URLManager. IsCustomTrack and CheckTrackSource apply the
 * same test: both values non-empty.
 */
using System.IO;
using System.Diagnostics;
using System;
using Module.Base.Utilities;
using Project.Shell.Properties;

namespace Project.Shell.Utilities
{
    public static class GoogleSubmitManager
    {
        public static string urlArgument = "calrivio";

        public static string trackSource;

        /// <summary>
        /// Right after AnalysisStartupArguments returns this is true, because both fields have been
        /// given non-empty defaults by then.
        /// </summary>
        public static bool IsCustomTrack
        {
            get
            {
                if (!string.IsNullOrEmpty(trackSource) && !string.IsNullOrEmpty(urlArgument))
                {
                    return true;
                }
                return false;
            }
        }

        public static void AnalysisStartupArguments()
        {
            try
            {
                trackSource = Settings.Default.TrackSource;
                urlArgument = Settings.Default.TrackUrlSourcce;
                var cfgFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "track.txt");
                // Expected layout is a first line "t:" followed by the source and a second line
                // "v:" followed by the URL argument. For example, "t:abc" and "v:xyz" give
                // trackSource "abc" and urlArgument "xyz".
                if (File.Exists(cfgFile))
                {
                    using (StreamReader r = new StreamReader(cfgFile))
                    {
                        var line1 = r.ReadLine();
                        if(!string.IsNullOrEmpty(line1))
                        {
                            line1 = line1.Replace("\r", "").Replace("\n", "");
                            if (line1.StartsWith("t:"))
                            {
                                // Replace removes every "t:" in the line, not only the prefix, so
                                // the value itself must not contain that marker; the same holds
                                // for "v:" below.
                                var t1 = line1.Replace("t:", "");
                                var line2 = r.ReadLine();
                                if(!string.IsNullOrEmpty(line2))
                                {
                                    line2 = line2.Replace("\r", "").Replace("\n", "");
                                    if(line2.StartsWith("v:"))
                                    {
                                        var t2 = line2.Replace("v:", "");
                                        // Fields and settings change only when either file value
                                        // differs from what settings already held, so identical
                                        // file contents cause no save.
                                        if (t1 != trackSource || t2 != urlArgument)
                                        {
                                            trackSource = t1;
                                            urlArgument = t2;
                                            // An empty file value is still assigned to the field
                                            // but is not saved; the defaults below then fill it
                                            // for this run only.
                                            if(CheckTrackSource())
                                            {
                                                Settings.Default.TrackSource = trackSource;
                                                Settings.Default.TrackUrlSourcce = urlArgument;
                                                Settings.Default.Save();
                                            }
                                            
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                Trace.TraceInformation(trackSource + "-----" + urlArgument);
            }
            catch (Exception ex)
            {
                // A read or save failure is only traced; the default assignments below still run,
                // so both fields end up non-empty.
                Trace.TraceInformation("Read Track Config Failed, Message: " + ex.Message);
            }
            

            if (string.IsNullOrEmpty(urlArgument))
            {
                urlArgument = "calrivio";
            }
            if (string.IsNullOrEmpty(trackSource))
            {
                trackSource = "Official";
            }

            URLManager.Instance.URL_Source = urlArgument;
        }

        private static bool CheckTrackSource()
        {
            bool b = false;
            if (!string.IsNullOrEmpty(trackSource) && !string.IsNullOrEmpty(urlArgument))
            {
                b = true;

            }
            return b;
        }
    }
}
