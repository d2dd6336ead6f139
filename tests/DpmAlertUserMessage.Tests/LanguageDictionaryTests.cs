/*
 * Checks that the Language folder copied beside the tests holds exactly the en-US, nb-NO and zh-TW
 * XAML dictionaries. Each must define every listed key with non-blank text and keep the %d
 * placeholder in two strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace DpmAlertUserMessage.Tests
{
    public class LanguageDictionaryTests
    {
        /// <summary>
        /// Keys live in the x:Key attribute, which belongs to this namespace, so lookups without it
        /// find nothing.
        /// </summary>
        private static readonly XNamespace s_nsXaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        // Every key that MainWindow reads through FindResource.
        private static readonly string[] s_aszKeys =
        {
            "IDS_ACBATT_NEW_01H", "IDS_ACBATT_NEW_02H", "IDS_ACBATT_NEW_03H", "IDS_ACBATT_NEW_04H", "IDS_ACBATT_NEW_05H",
            "IDS_FOLSOM_ADAP1", "IDS_FOLSOM_ADAP2", "IDS_ADAPTER_BITMAP_BATT", "IDS_ADAPTER_BITMAP_SLOW",
            "IDS_BATT_MORE_CHRG_TIME", "IDS_SLOW_BATTCHARGE_SLOW", "IDS_CORRECT_ADAPTER",
            "IDS_BATT_11H", "IDS_BATT_12H", "IDS_BATT_13H", "IDS_PREVENT_BATT_CHRG", "IDS_CORRECT_BATT",
            "IDS_FOLSOM_BATT1", "IDS_FOLSOM_BATT2", "IDS_FOLSOM_BATT3", "IDS_FOLSOM_BATT4",
            "IDS_BATT_INCORRECT_CELL", "IDS_CORRECT_BATT_CAPACITY", "IDS_RED_PERM_FAIL",
            "IDS_BATT_LIMITATION", "IDS_BATT_TEMP_FAIL"
        };

        [Fact]
        public void EveryDictionaryDefinesEveryKeyTheWindowReads()
        {
            string[] aszFiles = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Language"), "*.xaml");
            // Names are sorted before the sequence compare, so a missing or extra language file
            // fails the test whatever order GetFiles returns.
            Assert.Equal(new[] { "en-US.xaml", "nb-NO.xaml", "zh-TW.xaml" }, aszFiles.Select(Path.GetFileName).OrderBy(s => s));

            foreach (string szFile in aszFiles)
            {
                // ToDictionary throws on a repeated x:Key, so a duplicated entry also fails.
                Dictionary<string, string> dictTexts = XDocument.Load(szFile).Root.Elements()
                    .ToDictionary(x => (string)x.Attribute(s_nsXaml + "Key"), x => x.Value);
                foreach (string szKey in s_aszKeys)
                {
                    Assert.True(dictTexts.ContainsKey(szKey), szFile + " lacks " + szKey);
                    // Trim makes whitespace-only text count as empty.
                    Assert.NotEqual("", dictTexts[szKey].Trim());
                }
                // Every translation of these two strings must keep the %d placeholder.
                Assert.Contains("%d", dictTexts["IDS_CORRECT_ADAPTER"]);
                Assert.Contains("%d", dictTexts["IDS_CORRECT_BATT_CAPACITY"]);
            }
        }
    }
}
