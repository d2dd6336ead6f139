/*
 * Shows one localized alert for a power adapter or battery event described by the integer
 * arguments App parsed. On load, the event code picks one of two builders. Each builder joins
 * strings looked up by resource key in the language dictionary App merged. It then puts the text
 * in _ErrorMSG. The window can be dragged and closes on OK.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace DpmAlertUserMessage
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Inclusive ranges of event codes: 0x1–0x5 go to the adapter builder, 0x11–0x18 to the
        /// battery builder.
        /// </summary>
        public const int IMIN_ADAPTER_EVENTCODE = 0x1;
        public const int IMAX_ADAPTER_EVENTCODE = 0x5;
        public const int IMIN_BATTERY_EVENTCODE = 0x11;
        public const int IMAX_BATTERY_EVENTCODE = 0x18;

        public const string CULTURE_ARABIC = "ar-SA";
        public const string CULTURE_HEBREW = "he-IL";

        public MainWindow()
        {
            InitializeComponent();
            // These two culture names switch the whole window to right-to-left layout.
            if ((App.m_sLang.Equals(CULTURE_ARABIC)) ||
                (App.m_sLang.Equals(CULTURE_HEBREW)))
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
            this.Loaded += MainWindow_Loaded;
        }

        private void DragMove_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The event is read from argument positions 3 to 6 as specific code, generic code, low
            // value and high value. Codes outside both ranges leave the message text as set in
            // XAML.
            if ((App.m_aiArgs != null) &&
                (App.m_aiArgs.Count() > 0))
            {
                int iSpecificType = App.m_aiArgs[3];
                int iGenericType = App.m_aiArgs[4];
                int iLowValue = App.m_aiArgs[5];
                int iHighValue = App.m_aiArgs[6];

                if ((iSpecificType >= IMIN_ADAPTER_EVENTCODE) && (iSpecificType <= IMAX_ADAPTER_EVENTCODE))
                {
                    ProcessErrorMsg_PowerAdapter(iSpecificType, iGenericType, iLowValue, iHighValue);
                }
                else if ((iSpecificType >= IMIN_BATTERY_EVENTCODE) && (iSpecificType <= IMAX_BATTERY_EVENTCODE))
                {
                    ProcessErrorMsg_Battery(iSpecificType, iGenericType, iLowValue, iHighValue);
                }
            }
        }

        /// <summary>
        /// Starts from the message keyed by the event code, e.g. 3 gives "IDS_ACBATT_NEW_03H". It
        /// then adds detail when either value is nonzero.
        /// </summary>
        private void ProcessErrorMsg_PowerAdapter(int iSpecific, int iGeneric, int iLowValue, int iHighValue)
        {
            string szMyResource = "";
            string szResource = "";
            if (iSpecific != -1)
            {
                szResource = "IDS_ACBATT_NEW_" + IntToHexString(iSpecific);
                szMyResource = (string)Application.Current.FindResource(szResource);
            }
            else if (iGeneric != -1)
            {
                szResource = "IDS_ACBATT_NEW_" + IntToHexString(iSpecific);
                szMyResource = (string)Application.Current.FindResource(szResource);
            }

            if ((iHighValue != 0) ||
                (iLowValue != 0))
            {
                // Only the first set flag is used, checked in the order 0x8, 0x1, 0x4, 0x2. For
                // example, a low value of 0x000C matches 0x8 and ignores 0x4.
                if ((iLowValue & 0x0008) == 0x0008)
                {
                    szMyResource += (" " + (string)Application.Current.FindResource("IDS_FOLSOM_ADAP1") +
                                            (string)Application.Current.FindResource("IDS_FOLSOM_ADAP2"));
                }
                else  if ((iLowValue & 0x0001) == 0x0001)
                {
                    szMyResource += (" " + (string)Application.Current.FindResource("IDS_ADAPTER_BITMAP_BATT"));
                }
                else if ((iLowValue & 0x0004) == 0x0004)
                {
                    szMyResource += (" " + (string)Application.Current.FindResource("IDS_ADAPTER_BITMAP_SLOW") +
                                            " " + (string)Application.Current.FindResource("IDS_BATT_MORE_CHRG_TIME"));
                }
                else if ((iLowValue & 0x0002) == 0x0002)
                {
                    szMyResource += (" " + (string)Application.Current.FindResource("IDS_SLOW_BATTCHARGE_SLOW"));
                }

                // The wattage is the high byte of the 16-bit value, e.g. 0x4100 >> 8 = 65. It
                // replaces "%d" in the resource text.
                if (iHighValue > 0)
                {
                    //format - %4x        (HighByte LowByte)
                    int iWattage = (iHighValue >> 8);
                    // FindResource throws if a key is missing from the merged dictionaries, so
                    // every key used here must exist in each language file.
                    string szTmpResource = (string)Application.Current.FindResource("IDS_CORRECT_ADAPTER");
                    szMyResource += (" " + (szTmpResource.Replace("%d", iWattage.ToString())));
                }
            }
            _ErrorMSG.Text = szMyResource;
        }

        /// <summary>
        /// Codes 0x14 to 0x18 each have their own text. 0x11 to 0x13 fall to the final branch.
        /// </summary>
        private void ProcessErrorMsg_Battery(int iSpecific, int iGeneric, int iLowValue, int iHighValue)
        {
            string szMyResource = "";
            string szResource = "";
            if (iSpecific == 0x14)
            {
                // Joins IDS_FOLSOM_BATT1 through IDS_FOLSOM_BATT4, each followed by a space.
                for (int iLoop = 1; iLoop < 5; iLoop++)
                {
                    szResource = "IDS_FOLSOM_BATT" + iLoop;
                    szMyResource += ((string)Application.Current.FindResource(szResource) + " ");
                }
            }
            else if (iSpecific == 0x15)
            {
                szMyResource = (string)Application.Current.FindResource("IDS_BATT_INCORRECT_CELL") +
                                " " + (string)Application.Current.FindResource("IDS_FOLSOM_BATT2") + " ";
                // The capacity is the high byte of the high value, e.g. 0x3C00 gives 60. A zero or
                // negative high value shows the generic correction text instead.
                if (iHighValue > 0)
                {
                    //format - %4x        (HighByte LowByte)
                    int iCapacity = (iHighValue >> 8);
                    string szTmpResource = (string)Application.Current.FindResource("IDS_CORRECT_BATT_CAPACITY");
                    szMyResource += (" " + (szTmpResource.Replace("%d", iCapacity.ToString())));
                }
                else
                {
                    szMyResource += (" " + (string)Application.Current.FindResource("IDS_CORRECT_BATT"));
                }
            }
            else if (iSpecific == 0x16)
            {
                szMyResource = (string)Application.Current.FindResource("IDS_RED_PERM_FAIL") +
                                " " + (string)Application.Current.FindResource("IDS_FOLSOM_BATT3");
            }
            else if (iSpecific == 0x17)
            {
                szMyResource = (string)Application.Current.FindResource("IDS_BATT_LIMITATION");
            }
            else if (iSpecific == IMAX_BATTERY_EVENTCODE)
            {
                szMyResource = (string)Application.Current.FindResource("IDS_BATT_TEMP_FAIL");
            }
            else
            {
                // Builds the key from the code, e.g. 0x12 gives "IDS_BATT_12H". Two fixed
                // sentences follow.
                szResource = "IDS_BATT_" + IntToHexString(iSpecific);
                szMyResource = (string)Application.Current.FindResource(szResource);
                szMyResource += " " + (string)Application.Current.FindResource("IDS_PREVENT_BATT_CHRG") +
                                " " + (string)Application.Current.FindResource("IDS_CORRECT_BATT");
            }

            _ErrorMSG.Text = szMyResource;
        }

        private string IntToHexString(int iValue)
        {
            // Formats as at least two uppercase hex digits plus "H": 5 gives "05H", 0x14 gives
            // "14H".
            return ((iValue.ToString("X2")) + "H");
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
