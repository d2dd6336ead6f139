/*
 * Formats messages and prefixes them with the bracketed name of the executing assembly's first
 * module. The result goes to the Debug listener, the Trace listener, or a text file with a time
 * stamp. A failed file write is reported through WriteReleaseString.
 */
using System.Reflection;
using System.IO;
using System.Diagnostics;
using System;

namespace Cyralio
{
    public class CCommonSDApi
    {
        public static void WriteDebugString(string szInput, params object[] args)
        {
            Module ExecutingModule = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0];
            string ModuleName = "[" + ExecutingModule.Name + "]";
            szInput = string.Format(szInput, args);
            ModuleName += szInput;
            // Debug.WriteLine is compiled in only when DEBUG is defined, so this output is absent
            // from builds without it.
            Debug.WriteLine(ModuleName);
        }

        public static void WriteReleaseString(string szInput, params object[] args)
        {
            Module ExecutingModule = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0];
            string ModuleName = "[" + ExecutingModule.Name + "]";
            szInput = string.Format(szInput, args);
            ModuleName += szInput;
            Trace.WriteLine(ModuleName);
        }

        public static void WriteToLog(string szCustomLogFile, string szInput, params object[] args)
        {
            string logFile;
            Module ExecutingModule;
            if (null != szCustomLogFile)
            {
                logFile = szCustomLogFile;
            }
            else
            {
                // With no custom path, the log sits at the system drive root and is named after
                // the module, e.g. "C:\" + "Tool.exe" + ".txt".
                string szDriveLetter = Path.GetPathRoot(Environment.SystemDirectory);
                ExecutingModule = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0];
                logFile = szDriveLetter + ExecutingModule.Name + ".txt";
            }
            szInput = string.Format(szInput, args);
            DateTime dateTime = DateTime.Now;
            try
            {
                // The true argument appends to the file, creating it if absent.
                using (StreamWriter sw = new StreamWriter(logFile, true))
                {
                    sw.WriteLine("[{0:00}:{1:00}:{2:00}]{3}", dateTime.Hour, dateTime.Minute, dateTime.Second, szInput);
                    sw.Close();
                }
            }
            catch
            {
                // An open or write failure stops here and does not reach the caller.
                WriteReleaseString("WriteToLog occurs an exception with file {0}", logFile);
            }
        }
    }
}
