/*
 * Tests the logging helpers of CCommonSDApi: WriteToLog must append one time-stamped line per
 * call, report an unwritable file through Trace rather than throw, and let a bad format string
 * reach the caller before any file exists. CaptureTrace briefly hooks a StringWriter into the
 * global Trace.Listeners, so the failure path and WriteDebugString can be checked by their traced
 * text.
 */
using System;
using System.Diagnostics;
using System.IO;
using Cyralio;
using Xunit;

namespace DpmAlertUserMessage.Tests
{
    public class CCommonSDApiTests
    {
        /// <summary>
        /// Traced messages are expected to start with the first module's file name in brackets.
        /// </summary>
        private static readonly string s_szModuleName = "[" + typeof(CCommonSDApi).Assembly.GetModules()[0].Name + "]";

        private static string CaptureTrace(Action action)
        {
            StringWriter swOutput = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(swOutput);
            Trace.Listeners.Add(listener);
            try
            {
                action();
            }
            finally
            {
                // Removing the listener in finally keeps a failing action from leaving it attached
                // to the process-wide listener list.
                Trace.Listeners.Remove(listener);
            }
            return swOutput.ToString();
        }

        [Fact]
        public void WriteToLog_AppendsOneStampedLinePerCall()
        {
            // A fresh Guid name keeps leftover files from earlier runs out of the line count.
            string szLogFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            try
            {
                CCommonSDApi.WriteToLog(szLogFile, "adapter {0}", 3);
                CCommonSDApi.WriteToLog(szLogFile, "battery {0:X}", 0x14);

                string[] aszLines = File.ReadAllLines(szLogFile);
                Assert.Equal(2, aszLines.Length);
                Assert.Matches(@"^\[\d{2}:\d{2}:\d{2}\]adapter 3$", aszLines[0]);
                // The stamp is two digits each for hours, minutes and seconds, with no space
                // before the text; "{0:X}" turns 0x14 into "14".
                Assert.Matches(@"^\[\d{2}:\d{2}:\d{2}\]battery 14$", aszLines[1]);
            }
            finally
            {
                File.Delete(szLogFile);
            }
        }

        [Fact]
        public void WriteToLog_UnwritableFileIsTracedNotThrown()
        {
            // The Guid directory is never created, so the file's parent path does not exist and
            // the write must fail.
            string szLogFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "missing", "log.txt");

            string szOutput = CaptureTrace(() => CCommonSDApi.WriteToLog(szLogFile, "text"));

            Assert.Contains(s_szModuleName + "WriteToLog occurs an exception with file " + szLogFile, szOutput);
        }

        [Fact]
        public void WriteToLog_MalformedFormatThrowsToCaller()
        {
            string szLogFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");

            // "{0" has no closing brace.
            Assert.Throws<FormatException>(() => CCommonSDApi.WriteToLog(szLogFile, "code {0", 3));
            // No file means formatting fails before the file is touched.
            Assert.False(File.Exists(szLogFile));
        }

        [Fact]
        public void WriteDebugString_ReachesTraceListeners()
        {
            string szOutput = CaptureTrace(() => CCommonSDApi.WriteDebugString("debug {0}", 7));

            Assert.Contains(s_szModuleName + "debug 7", szOutput);
        }
    }
}
