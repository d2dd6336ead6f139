/*
 * Parses every command-line argument into a shared integer array. It then loads a language
 * resource dictionary chosen from the current UI culture. MainWindow later reads both static
 * fields.
 */
using System;
using System.Windows;
using System.Globalization;
using Cyralio;

namespace DpmAlertUserMessage
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static string m_sLang = string.Empty;
        public static int[] m_aiArgs;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            int iLoop;
            App.m_aiArgs = new int[e.Args.Length];
            for (iLoop = 0; iLoop < e.Args.Length; iLoop++)
            {
                // One non-integer argument ends the process with exit code 0 before any window
                // opens. No arguments give an empty array.
                if (!int.TryParse(e.Args[iLoop], NumberStyles.Integer, CultureInfo.InvariantCulture, out App.m_aiArgs[iLoop]))
                {
                    Environment.Exit(0);
                }
            }
            LoadLanguage();
        }

        private void LoadLanguage()
        {
            ResourceDictionary UItext = null;

            App.m_sLang = CultureInfo.CurrentUICulture.Name;
            int lcid = CultureInfo.CurrentUICulture.LCID;
            // LCID 0x0C04 maps to zh-TW, and any LCID whose low ten bits equal 0x14 maps to nb-NO.
            // Other cultures keep their name, e.g. "de-DE" loads Language/de-DE.xaml.
            if (lcid == 0x0C04)
                App.m_sLang = "zh-TW";
            else if ((lcid & 0x3FF) == 0x14)
                App.m_sLang = "nb-NO";

            try
            {
                UItext = Application.LoadComponent(new Uri("/DpmAlertUserMessage;component/Language/" + App.m_sLang + ".xaml", UriKind.Relative)) as ResourceDictionary;
            }
            catch
            {
                CCommonSDApi.WriteReleaseString("Cannot get resource string file");
            }

            // If loading failed, the existing dictionaries stay. Otherwise all are removed, so
            // only the chosen file supplies keys.
            if (UItext != null)
            {
                int iResourcesCount = Resources.MergedDictionaries.Count;
                int iLoop;
                for (iLoop = 0; iLoop < iResourcesCount; iLoop++)
                {
                    Resources.MergedDictionaries.Clear();
                }
                Resources.MergedDictionaries.Add(UItext);
            }
        }
    }
}
