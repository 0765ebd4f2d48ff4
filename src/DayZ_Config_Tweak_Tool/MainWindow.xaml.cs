using System;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Net;
using System.IO;
using System.Windows;
using System.Diagnostics;
using System.ComponentModel;

namespace DayZ_Config_Tweak_tool
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Initialization

        /// <summary>
        /// Construction runs in a fixed order. Settings are repaired, the XAML tree is built,
        /// missing keys are added, then controls are filled from the arrays. isInitDone is set only
        /// after the sliders and the name box have their starting values, so the ValueChanged and
        /// TextChanged handlers ignore those assignments and the save button stays disabled until
        /// the user really changes something.
        /// </summary>
        public MainWindow()
        {
            // InitializeAccent's first switch handles only these three theme names. Any other
            // stored Accent would leave the color strings as they were, so all six colors, the
            // Accent and the shade are reset here to the same Dark/Default set that
            // InitializeAccent would produce for Dark.
            if (DayZ_Config_Tweak_tool.Properties.Settings.Default.Accent != "Dark" && DayZ_Config_Tweak_tool.Properties.Settings.Default.Accent != "Light" && DayZ_Config_Tweak_tool.Properties.Settings.Default.Accent != "Classic")
            {
                Properties.Settings.Default.AccentBackground = "#191919";
                Properties.Settings.Default.AccentText = "#BDBDBD";
                Properties.Settings.Default.AccentTextDown = "#EDEDED";
                Properties.Settings.Default.AccentMain = "#212121";
                Properties.Settings.Default.AccentHover = "#343434";
                Properties.Settings.Default.AccentButtonDown = "#0E0E0E";
                Properties.Settings.Default.Accent = "Dark";
                Properties.Settings.Default.AccentShade = "Default";
            }
            // Every named element used below (titleBar, the text blocks, the grids) is created by
            // InitializeComponent, so nothing that touches them may move above this call.
            InitializeComponent();
            // The left mouse button on the title bar element starts a window drag, which lets the
            // user move the window from that strip.
            titleBar.MouseLeftButtonDown += delegate { DragMove(); };
            TXT_AppTitle.Text = Classes.GlobalVars.APPNAME;
            // The tab padding pushes the resource version further along the same title text block,
            // after the application name set on the previous line.
            TXT_AppTitle.Text = TXT_AppTitle.Text + "\t\t\t\t          Version: " + DayZ_Config_Tweak_tool.Properties.Resources.Version;
            TXT_About_AppName.Text = Classes.GlobalVars.APPNAME;
            // The About panel shows the name and a version line formatted as "Version: <Version>
            // [<Date>]", both taken from the resource file.
            TXT_About_AppVersion.Text = "Version: " + DayZ_Config_Tweak_tool.Properties.Resources.Version + " [" + DayZ_Config_Tweak_tool.Properties.Resources.Date + "]";
            // CheckButtons must run before InitializeButtons, because InitializeButtons finds each
            // key with Array.IndexOf and indexes value[i] directly. A key that was never added
            // would give index -1 there.
            CheckButtons();
            InitializeToolTips();
            // InitializeButtons sets TT_GeneralTweak and TT_Save.IsHitTestVisible.
            // InitializeAccent, called next, reads those flags to choose pressed or normal colors,
            // so this order keeps the disabled buttons looking pressed.
            InitializeButtons();
            InitializeAccent();
            // From here on, slider, toggle and name changes count as user edits. The handlers
            // write them into the arrays and enable saving.
            Classes.GlobalVars.isInitDone = true;
            // ShouldPNWarn is set by CheckButtons only when no playername entry existed and a
            // default one had to be added, so the warning panel appears only in that case.
            PNWarnCheck(Classes.GlobalVars.ShouldPNWarn);
            // InitializeNotice makes a synchronous web request, so construction waits until that
            // request returns or throws before the SD notice check and the final save.
            InitializeNotice();
            InitializeSDNotice();
            // This persists any colors reset at the top together with the values InitializeAccent
            // and InitializeNotice wrote into the settings.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Resolves the six color strings in two passes: the theme decides background and text
        /// colors, then the shade decides button colors. It converts the strings to brushes once
        /// and paints every themed element, so it can be called again at any time (theme and shade
        /// buttons do) to repaint the whole window.
        /// </summary>
        private void InitializeAccent()
        {
            //Set default theme
            switch (DayZ_Config_Tweak_tool.Properties.Settings.Default.Accent)
            {
                // Each theme case sets only background, normal text and pressed text; the button
                // colors are decided by the shade switch below.
                case "Dark":
                    Properties.Settings.Default.AccentBackground = "#191919";
                    Properties.Settings.Default.AccentText = "#BDBDBD";
                    Properties.Settings.Default.AccentTextDown = "#EDEDED";
                    break;

                case "Light":
                    Properties.Settings.Default.AccentBackground = "#CFCFCF";
                    Properties.Settings.Default.AccentText = "#464646";
                    Properties.Settings.Default.AccentTextDown = "#262626";
                    break;

                case "Classic":
                    Properties.Settings.Default.AccentBackground = "#000000";
                    Properties.Settings.Default.AccentText = "#FFFFFF";
                    Properties.Settings.Default.AccentTextDown = "#FF0000";
                    break;
            }
            //Set shade
            switch (Properties.Settings.Default.AccentShade)
            {
                // With the Default shade the button colors follow the theme. A theme name outside
                // these three cases leaves main, hover and pressed colors unchanged.
                case "Default":
                    switch (Properties.Settings.Default.Accent)
                    {
                        case "Dark":
                            Properties.Settings.Default.AccentMain = "#212121";
                            Properties.Settings.Default.AccentHover = "#343434";
                            Properties.Settings.Default.AccentButtonDown = "#0E0E0E";
                            break;

                        case "Light":
                            Properties.Settings.Default.AccentMain = "#EAEAEA";
                            Properties.Settings.Default.AccentHover = "#FAFAFA";
                            Properties.Settings.Default.AccentButtonDown = "#A4A4A4";
                            break;

                        case "Classic":
                            Properties.Settings.Default.AccentMain = "#FF0000";
                            Properties.Settings.Default.AccentHover = "#1D1D1D";
                            Properties.Settings.Default.AccentButtonDown = "#0A0A0A";
                            break;
                    }
                    break;

                // The colored shades set button colors and text colors the same way for every
                // theme. Only under Classic do they also swap the background for a tinted one.
                // Example: Light with Blue keeps the Light background from the first switch but
                // takes Blue's main, hover, pressed and text colors.
                case "Blue":
                    if (Properties.Settings.Default.Accent == "Classic") { Properties.Settings.Default.AccentBackground = "#00000A"; }
                    Properties.Settings.Default.AccentMain = "#152142";
                    Properties.Settings.Default.AccentHover = "#1D2A4F";
                    Properties.Settings.Default.AccentButtonDown = "#111622";
                    Properties.Settings.Default.AccentText = "#BDBDBD";
                    Properties.Settings.Default.AccentTextDown = "#EDEDED";
                    break;

                case "Green":
                    if (Properties.Settings.Default.Accent == "Classic") { Properties.Settings.Default.AccentBackground = "#000A00"; }
                    Properties.Settings.Default.AccentMain = "#0d380d";
                    Properties.Settings.Default.AccentHover = "#1f501f";
                    Properties.Settings.Default.AccentButtonDown = "#102110";
                    Properties.Settings.Default.AccentText = "#BDBDBD";
                    Properties.Settings.Default.AccentTextDown = "#EDEDED";
                    break;

                case "Red":
                    if (Properties.Settings.Default.Accent == "Classic") { Properties.Settings.Default.AccentBackground = "#0A0000"; }
                    Properties.Settings.Default.AccentMain = "#520b0b";
                    Properties.Settings.Default.AccentHover = "#691313";
                    Properties.Settings.Default.AccentButtonDown = "#2f0808";
                    Properties.Settings.Default.AccentText = "#BDBDBD";
                    Properties.Settings.Default.AccentTextDown = "#EDEDED";
                    break;
            }
            // One converter parses every stored color string. The as-cast yields a
            // SolidColorBrush, or null if the parsed brush were of another type.
            var bc = new BrushConverter();
            var ShadeMain = bc.ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
            var ShadeHover = bc.ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentHover) as SolidColorBrush;
            var AccentText = bc.ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
            var AccentBG = bc.ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentBackground) as SolidColorBrush;
            var AccentTD = bc.ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentTextDown) as SolidColorBrush;
            var AccentBD = bc.ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentButtonDown) as SolidColorBrush;
            // All panels and message areas share the background color, so panels drawn over each
            // other look continuous.
            MainGrid.Background = AccentBG;
            SettingsGrid.Background = AccentBG;
            AboutGrid.Background = AccentBG;
            PNWarningGrid.Background = AccentBG;
            NoticeGrid.Background = AccentBG;
            SDNoticeGrid.Background = AccentBG;
            TXT_CloseMessage.Background = AccentBG;
            TXT_SaveMessage.Background = AccentBG;
            TXT_UpdateCloseMessage.Background = AccentBG;
            // PB_GNV is the download progress fill. Giving it the background color makes it blend
            // in until BTN_GNV_MouseUp repaints it for a download.
            PB_GNV.Fill = AccentBG;
            // CheckBoxes directly inside MainGrid take the text color as background and the
            // pressed color as border. The SDNoticeGrid loop below applies the same pair to its
            // check box.
            foreach (var child in MainGrid.Children)
            {
                if (child is CheckBox)
                {
                    (child as CheckBox).Background = AccentText;
                    (child as CheckBox).BorderBrush = AccentBD;
                }
            }
            foreach (var child in SDNoticeGrid.Children)
            {
                if (child is CheckBox)
                {
                    (child as CheckBox).Background = AccentText;
                    (child as CheckBox).BorderBrush = AccentBD;
                }
            }
            // Dialog, title-bar and menu buttons all take the main shade as background. The hover
            // and press handlers later swap these per element and restore the main shade on leave.
            BTN_Notice_Close.Background = ShadeMain;
            BTN_SDNotice_Close.Background = ShadeMain;
            BTN_CM_No.Background = ShadeMain;
            BTN_CM_Yes.Background = ShadeMain;
            BTN_SM_No.Background = ShadeMain;
            BTN_SM_Yes.Background = ShadeMain;
            BTN_CB_No.Background = ShadeMain;
            BTN_CB_Yes.Background = ShadeMain;
            BTN_OB_No.Background = ShadeMain;
            BTN_OB_Yes.Background = ShadeMain;
            BTN_SM_Close.Background = ShadeMain;
            BTN_UCM_No.Background = ShadeMain;
            BTN_UCM_Yes.Background = ShadeMain;
            titleBar.Background = ShadeMain;
            BTN_Close.Background = ShadeMain;
            BTN_Settings.Background = ShadeMain;
            BTN_About.Background = ShadeMain;
            TXT_PNWarn.Background = ShadeMain;
            // DSE takes a Color rather than a brush, so the Color of the parsed main shade is
            // copied into it. This needs ShadeMain to be a non-null SolidColorBrush.
            DSE.Color = ShadeMain.Color;
            // Sliders and text boxes directly in MainGrid use the main shade. SLI_Control_ME/ML
            // and TXT_Control_ME/ML switch between it and the hover color.
            foreach (var child in MainGrid.Children)
            {
                if (child is Slider)
                {
                    (child as Slider).Background = ShadeMain;
                    (child as Slider).BorderBrush = ShadeMain;
                }
                if (child is TextBox)
                {
                    (child as TextBox).Background = ShadeMain;
                }
            }
            // Every TextBlock directly inside SettingsGrid, including the theme and shade buttons,
            // takes the main shade as background.
            foreach (var child in SettingsGrid.Children)
            {
                if (child is TextBlock)
                {
                    (child as TextBlock).Background = ShadeMain;
                }
            }
            // IsHitTestVisible on the TT_ elements acts as a state flag: true means the matching
            // button is disabled in its pressed look. Re-theming keeps that state by choosing the
            // pressed color for a flagged button and the main shade otherwise.
            if (TT_GeneralTweak.IsHitTestVisible == false) { BTN_GeneralTweak.Background = ShadeMain; }
            else { BTN_GeneralTweak.Background = AccentBD; }
            if (TT_Save.IsHitTestVisible == false) { BTN_Save.Background = ShadeMain; }
            else { BTN_Save.Background = AccentBD; }
            BTN_About_Donate.Background = ShadeMain;
            BTN_vsync.Background = ShadeMain;
            BTN_Donate.Background = ShadeMain;
            BTN_Windowed.Background = ShadeMain;
            BTN_ssaoEnabled.Background = ShadeMain;
            // These loops set text color panel by panel. They reach only direct children of each
            // grid, so an element nested inside another container there is not recolored.
            foreach (var child in MainGrid.Children)
            {
                if (child is Slider)
                {
                    (child as Slider).Foreground = AccentText;
                }
            }
            foreach (var child in MainGrid.Children)
            {
                if (child is TextBlock)
                {
                    (child as TextBlock).Foreground = AccentText;
                }
            }
            foreach (var child in SDNoticeGrid.Children)
            {
                if (child is TextBlock)
                {
                    (child as TextBlock).Foreground = AccentText;
                }
            }
            foreach (var child in SettingsGrid.Children)
            {
                if (child is TextBlock)
                {
                    (child as TextBlock).Foreground = AccentText;
                }
            }
            foreach (var child in AboutGrid.Children)
            {
                if (child is TextBlock)
                {
                    (child as TextBlock).Foreground = AccentText;
                }
            }
            foreach (var child in NoticeGrid.Children)
            {
                if (child is TextBlock)
                {
                    (child as TextBlock).Foreground = AccentText;
                }
            }
            // The foreground follows the same flag as the background above: pressed text for a
            // disabled GeneralTweak or Save button, normal text otherwise.
            if (TT_GeneralTweak.IsHitTestVisible == true) { BTN_GeneralTweak.Foreground = AccentTD; }
            else { BTN_GeneralTweak.Foreground = AccentText; }
            if (TT_Save.IsHitTestVisible == true) { BTN_Save.Foreground = AccentTD; }
            else { BTN_Save.Foreground = AccentText; }
            BTN_Donate.Foreground = AccentText;
            BTN_Settings.Foreground = AccentText;
            BTN_Close.Foreground = AccentText;
            BTN_About.Foreground = AccentText;
            TXT_AppTitle.Foreground = AccentText;
            TXT_PN.Foreground = AccentText;
            // TXT_Note takes the pressed text color while the other text blocks take the normal
            // text color.
            TXT_Note.Foreground = AccentTD;
            TXT_PNWarn.Foreground = AccentText;
            TXT_Notice_Body.Foreground = AccentText;
            // The close, save and update-close dialogs get their text colors here. Their
            // backgrounds were already set through the message blocks above.
            foreach (var child in CloseGrid.Children)
            {
                if (child is TextBlock)
                {
                    (child as TextBlock).Foreground = AccentText;
                }
            }
            foreach (var child in SaveGrid.Children)
            {
                if (child is TextBlock)
                {
                    (child as TextBlock).Foreground = AccentText;
                }
            }
            foreach (var child in UpdateCloseGrid.Children)
            {
                if (child is TextBlock)
                {
                    (child as TextBlock).Foreground = AccentText;
                }
            }
            // The hover, leave and click handlers reread these color strings on every event, so
            // saving here also makes those handlers use the new theme from the next event on.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Makes sure every key the window edits has a slot before InitializeButtons reads it. For
        /// each key absent from the lower-cased key array, it appends property, key and default
        /// value at the current count and increments that count. The arrays therefore need spare
        /// capacity past the loaded lines. Appended keys are written after the existing lines by
        /// saveconfig, in the order of these checks.
        /// </summary>
        private void CheckButtons()
        {
            #region Check required values
            // Array.IndexOf compares strings exactly. The lookup therefore depends on propertyTL
            // holding lower-case keys, while property keeps the mixed-case spelling that
            // saveconfig writes to the file.
            if (Array.IndexOf(Classes.Config.propertyTL, "gpu_maxframesahead") < 0)
            {
                // Example: with cfgLines at 40 and no gpu_maxframesahead entry, slot 40 receives
                // GPU_MaxFramesAhead, gpu_maxframesahead and "1", and cfgLines becomes 41, so the
                // next missing key lands in slot 41.
                Classes.Config.property[Classes.GlobalVars.cfgLines] = "GPU_MaxFramesAhead";
                Classes.Config.propertyTL[Classes.GlobalVars.cfgLines] = Classes.Config.property[Classes.GlobalVars.cfgLines].ToLower();
                Classes.Config.value[Classes.GlobalVars.cfgLines] = "1";
                Classes.GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Classes.Config.propertyTL, "gpu_detectedframesahead") < 0)
            {
                Classes.Config.property[Classes.GlobalVars.cfgLines] = "GPU_DetectedFramesAhead";
                Classes.Config.propertyTL[Classes.GlobalVars.cfgLines] = Classes.Config.property[Classes.GlobalVars.cfgLines].ToLower();
                Classes.Config.value[Classes.GlobalVars.cfgLines] = "1";
                Classes.GlobalVars.cfgLines++;
            }
            // Profile defaults also set goodType to true. saveconfig writes a profile slot as
            // property=value only when goodType is true, and otherwise writes its raw stored line,
            // which added entries do not have.
            if (Array.IndexOf(Classes.Profile.propertyTL, "mousesmoothing") < 0)
            {
                Classes.Profile.property[Classes.GlobalVars.prfLines] = "mouseSmoothing";
                Classes.Profile.propertyTL[Classes.GlobalVars.prfLines] = Classes.Profile.property[Classes.GlobalVars.prfLines].ToLower();
                Classes.Profile.value[Classes.GlobalVars.prfLines] = "0";
                Classes.Profile.goodType[Classes.GlobalVars.prfLines] = true;
                Classes.GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Classes.Profile.propertyTL, "floatingzonearea") < 0)
            {
                Classes.Profile.property[Classes.GlobalVars.prfLines] = "floatingZoneArea";
                Classes.Profile.propertyTL[Classes.GlobalVars.prfLines] = Classes.Profile.property[Classes.GlobalVars.prfLines].ToLower();
                Classes.Profile.value[Classes.GlobalVars.prfLines] = "0";
                Classes.Profile.goodType[Classes.GlobalVars.prfLines] = true;
                Classes.GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Classes.Config.propertyTL, "vsync") < 0)
            {
                Classes.Config.property[Classes.GlobalVars.cfgLines] = "vsync";
                Classes.Config.propertyTL[Classes.GlobalVars.cfgLines] = Classes.Config.property[Classes.GlobalVars.cfgLines].ToLower();
                Classes.Config.value[Classes.GlobalVars.cfgLines] = "0";
                Classes.GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Classes.Config.propertyTL, "windowed") < 0)
            {
                Classes.Config.property[Classes.GlobalVars.cfgLines] = "Windowed";
                Classes.Config.propertyTL[Classes.GlobalVars.cfgLines] = Classes.Config.property[Classes.GlobalVars.cfgLines].ToLower();
                Classes.Config.value[Classes.GlobalVars.cfgLines] = "0";
                Classes.GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Classes.Config.propertyTL, "ssaoenabled") < 0)
            {
                Classes.Config.property[Classes.GlobalVars.cfgLines] = "ssaoEnabled";
                Classes.Config.propertyTL[Classes.GlobalVars.cfgLines] = Classes.Config.property[Classes.GlobalVars.cfgLines].ToLower();
                Classes.Config.value[Classes.GlobalVars.cfgLines] = "0";
                Classes.GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Classes.Config.propertyTL, "hdrprecision") < 0)
            {
                Classes.Config.property[Classes.GlobalVars.cfgLines] = "HDRPrecision";
                Classes.Config.propertyTL[Classes.GlobalVars.cfgLines] = Classes.Config.property[Classes.GlobalVars.cfgLines].ToLower();
                Classes.Config.value[Classes.GlobalVars.cfgLines] = "8";
                Classes.GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Classes.Config.propertyTL, "atoc") < 0)
            {
                Classes.Config.property[Classes.GlobalVars.cfgLines] = "AToC";
                Classes.Config.propertyTL[Classes.GlobalVars.cfgLines] = Classes.Config.property[Classes.GlobalVars.cfgLines].ToLower();
                Classes.Config.value[Classes.GlobalVars.cfgLines] = "0";
                Classes.GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Classes.Config.propertyTL, "postfx") < 0)
            {
                Classes.Config.property[Classes.GlobalVars.cfgLines] = "postFX";
                Classes.Config.propertyTL[Classes.GlobalVars.cfgLines] = Classes.Config.property[Classes.GlobalVars.cfgLines].ToLower();
                Classes.Config.value[Classes.GlobalVars.cfgLines] = "0";
                Classes.GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Classes.Config.propertyTL, "fsaa") < 0)
            {
                Classes.Config.property[Classes.GlobalVars.cfgLines] = "FSAA";
                Classes.Config.propertyTL[Classes.GlobalVars.cfgLines] = Classes.Config.property[Classes.GlobalVars.cfgLines].ToLower();
                Classes.Config.value[Classes.GlobalVars.cfgLines] = "0";
                Classes.GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Classes.Config.propertyTL, "ppaa") < 0)
            {
                Classes.Config.property[Classes.GlobalVars.cfgLines] = "PPAA";
                Classes.Config.propertyTL[Classes.GlobalVars.cfgLines] = Classes.Config.property[Classes.GlobalVars.cfgLines].ToLower();
                Classes.Config.value[Classes.GlobalVars.cfgLines] = "0";
                Classes.GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Classes.Config.propertyTL, "swlayerscount") < 0)
            {
                Classes.Config.property[Classes.GlobalVars.cfgLines] = "SWLayersCount";
                Classes.Config.propertyTL[Classes.GlobalVars.cfgLines] = Classes.Config.property[Classes.GlobalVars.cfgLines].ToLower();
                Classes.Config.value[Classes.GlobalVars.cfgLines] = "0";
                Classes.GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Classes.Profile.propertyTL, "terraingrid") < 0)
            {
                Classes.Profile.property[Classes.GlobalVars.prfLines] = "terrainGrid";
                Classes.Profile.propertyTL[Classes.GlobalVars.prfLines] = Classes.Profile.property[Classes.GlobalVars.prfLines].ToLower();
                Classes.Profile.value[Classes.GlobalVars.prfLines] = "25";
                Classes.Profile.goodType[Classes.GlobalVars.prfLines] = true;
                Classes.GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Classes.Profile.propertyTL, "viewdistance") < 0)
            {
                Classes.Profile.property[Classes.GlobalVars.prfLines] = "viewDistance";
                Classes.Profile.propertyTL[Classes.GlobalVars.prfLines] = Classes.Profile.property[Classes.GlobalVars.prfLines].ToLower();
                Classes.Profile.value[Classes.GlobalVars.prfLines] = "1600";
                Classes.Profile.goodType[Classes.GlobalVars.prfLines] = true;
                Classes.GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Classes.Profile.propertyTL, "scenecomplexity") < 0)
            {
                Classes.Profile.property[Classes.GlobalVars.prfLines] = "sceneComplexity";
                Classes.Profile.propertyTL[Classes.GlobalVars.prfLines] = Classes.Profile.property[Classes.GlobalVars.prfLines].ToLower();
                Classes.Profile.value[Classes.GlobalVars.prfLines] = "200000";
                Classes.Profile.goodType[Classes.GlobalVars.prfLines] = true;
                Classes.GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Classes.Profile.propertyTL, "shadingquality") < 0)
            {
                Classes.Profile.property[Classes.GlobalVars.prfLines] = "shadingQuality";
                Classes.Profile.propertyTL[Classes.GlobalVars.prfLines] = Classes.Profile.property[Classes.GlobalVars.prfLines].ToLower();
                Classes.Profile.value[Classes.GlobalVars.prfLines] = "8";
                Classes.Profile.goodType[Classes.GlobalVars.prfLines] = true;
                Classes.GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Classes.Profile.propertyTL, "shadowquality") < 0)
            {
                Classes.Profile.property[Classes.GlobalVars.prfLines] = "shadowQuality";
                Classes.Profile.propertyTL[Classes.GlobalVars.prfLines] = Classes.Profile.property[Classes.GlobalVars.prfLines].ToLower();
                Classes.Profile.value[Classes.GlobalVars.prfLines] = "0";
                Classes.Profile.goodType[Classes.GlobalVars.prfLines] = true;
                Classes.GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Classes.Profile.propertyTL, "shadowzdistance") < 0)
            {
                Classes.Profile.property[Classes.GlobalVars.prfLines] = "shadowZDistance";
                Classes.Profile.propertyTL[Classes.GlobalVars.prfLines] = Classes.Profile.property[Classes.GlobalVars.prfLines].ToLower();
                Classes.Profile.value[Classes.GlobalVars.prfLines] = "50";
                Classes.Profile.goodType[Classes.GlobalVars.prfLines] = true;
                Classes.GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Classes.Profile.propertyTL, "anisofilter") < 0)
            {
                Classes.Profile.property[Classes.GlobalVars.prfLines] = "anisoFilter";
                Classes.Profile.propertyTL[Classes.GlobalVars.prfLines] = Classes.Profile.property[Classes.GlobalVars.prfLines].ToLower();
                Classes.Profile.value[Classes.GlobalVars.prfLines] = "0";
                Classes.Profile.goodType[Classes.GlobalVars.prfLines] = true;
                Classes.GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Classes.Profile.propertyTL, "texquality") < 0)
            {
                Classes.Profile.property[Classes.GlobalVars.prfLines] = "TexQuality";
                Classes.Profile.propertyTL[Classes.GlobalVars.prfLines] = Classes.Profile.property[Classes.GlobalVars.prfLines].ToLower();
                Classes.Profile.value[Classes.GlobalVars.prfLines] = "2";
                Classes.Profile.goodType[Classes.GlobalVars.prfLines] = true;
                Classes.GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Classes.Profile.propertyTL, "texmemory") < 0)
            {
                Classes.Profile.property[Classes.GlobalVars.prfLines] = "TexMemory";
                Classes.Profile.propertyTL[Classes.GlobalVars.prfLines] = Classes.Profile.property[Classes.GlobalVars.prfLines].ToLower();
                Classes.Profile.value[Classes.GlobalVars.prfLines] = "4";
                Classes.Profile.goodType[Classes.GlobalVars.prfLines] = true;
                Classes.GlobalVars.prfLines++;
            }
            // The default player name comes from the ProfileName setting wrapped in double quotes,
            // the same quoted form that TXT_PN_TextChanged stores and that InitializeButtons
            // strips for display.
            if (Array.IndexOf(Classes.Profile.propertyTL, "playername") < 0)
            {
                Classes.Profile.property[Classes.GlobalVars.prfLines] = "playerName";
                Classes.Profile.propertyTL[Classes.GlobalVars.prfLines] = Classes.Profile.property[Classes.GlobalVars.prfLines].ToLower();
                Classes.Profile.value[Classes.GlobalVars.prfLines] = "\"" + Properties.Settings.Default.ProfileName + "\"";
                Classes.Profile.goodType[Classes.GlobalVars.prfLines] = true;
                Classes.GlobalVars.prfLines++;
                // Only this missing-name case sets ShouldPNWarn. The constructor passes it to
                // PNWarnCheck, and TXT_Control_GF clears it on the name box's first focus.
                Classes.GlobalVars.ShouldPNWarn = true;
            }
            #endregion
        }

        /// <summary>
        /// Copies the current array values into the controls and puts each control's array index
        /// into its Tag. The change handlers convert that Tag back with Convert.ToInt16 instead of
        /// searching the key array again. Every lookup assumes CheckButtons already ran, so each
        /// IndexOf finds its key.
        /// </summary>
        private void InitializeButtons()
        {
            #region Initialize GeneralTweak button

            // GeneralTweak counts as already applied only when all four targets hold. Both
            // frame-ahead values must equal the string "1", and both profile numbers must parse to
            // 0. The button then starts disabled with the pressed look and its flag set. In any
            // other case it stays enabled.
            int i = Array.IndexOf(Classes.Config.propertyTL, "gpu_maxframesahead");
            if (Classes.Config.value[i] == "1")
            {
                i = Array.IndexOf(Classes.Config.propertyTL, "gpu_detectedframesahead");
                if (Classes.Config.value[i] == "1")
                {
                    i = Array.IndexOf(Classes.Profile.propertyTL, "mousesmoothing");
                    string TempVar = Classes.Profile.value[i];
                    double TempValue = Convert.ToDouble(TempVar.Replace(".", ","));
                    if (TempValue == 0)
                    {
                        i = Array.IndexOf(Classes.Profile.propertyTL, "floatingzonearea");
                        TempVar = Classes.Profile.value[i];
                        TempValue = Convert.ToDouble(TempVar.Replace(".", ","));
                        if (TempValue == 0)
                        {
                            // Set The Style
                            BTN_GeneralTweak.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentTextDown) as SolidColorBrush;
                            BTN_GeneralTweak.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentButtonDown) as SolidColorBrush;
                            // Toggle The Button
                            BTN_GeneralTweak.IsEnabled = false;
                            TT_GeneralTweak.IsHitTestVisible = true;
                        }
                    }
                }
            }
            #endregion
            #region Initialize vsync, windowed and ssao buttons
            // Toggle settings are stored as strings, where "0" means off and any other string
            // means on, matching how boolswitch flips them.
            i = Array.IndexOf(Classes.Config.propertyTL, "vsync");
            // The Tag index is kept for consistency with the sliders, but boolswitch looks each
            // key up again by name.
            BTN_vsync.Tag = i;
            // SetCurrentValue changes IsChecked without replacing any binding on that property.
            // The CheckBox Content also shows the raw stored value.
            if (Classes.Config.value[i] == "0") { CB_vsync.SetCurrentValue(ToggleButton.IsCheckedProperty, false); CB_vsync.Content = Classes.Config.value[i]; }
            else { CB_vsync.SetCurrentValue(ToggleButton.IsCheckedProperty, true); CB_vsync.Content = Classes.Config.value[i]; }
            i = Array.IndexOf(Classes.Config.propertyTL, "windowed");
            BTN_Windowed.Tag = i;
            if (Classes.Config.value[i] == "0") { CB_Windowed.SetCurrentValue(ToggleButton.IsCheckedProperty, false); CB_Windowed.Content = Classes.Config.value[i]; }
            else { CB_Windowed.SetCurrentValue(ToggleButton.IsCheckedProperty, true); CB_Windowed.Content = Classes.Config.value[i]; }
            i = Array.IndexOf(Classes.Config.propertyTL, "ssaoenabled");
            BTN_ssaoEnabled.Tag = i;
            if (Classes.Config.value[i] == "0") { CB_ssaoEnabled.SetCurrentValue(ToggleButton.IsCheckedProperty, false); CB_ssaoEnabled.Content = Classes.Config.value[i]; }
            else { CB_ssaoEnabled.SetCurrentValue(ToggleButton.IsCheckedProperty, true); CB_ssaoEnabled.Content = Classes.Config.value[i]; }
            #endregion
            #region Initialize sliders
            // For each slider the array index goes into the Tag, the stored string is parsed into
            // Value, and the label is filled explicitly. The ValueChanged handler would fill the
            // label too, but it skips its work while isInitDone is still false.
            i = Array.IndexOf(Classes.Config.propertyTL, "hdrprecision");
            SLI_HDR.Tag = i;
            SLI_HDR.Value = Convert.ToDouble(Classes.Config.value[i]);
            VAL_HDR.Text = slidertext("hdrprecision", SLI_HDR.Value);

            i = Array.IndexOf(Classes.Config.propertyTL, "atoc");
            SLI_AToC.Tag = i;
            SLI_AToC.Value = Convert.ToDouble(Classes.Config.value[i]);
            VAL_AToC.Text = slidertext("atoc", SLI_AToC.Value);

            i = Array.IndexOf(Classes.Config.propertyTL, "postfx");
            SLI_PFX.Tag = i;
            SLI_PFX.Value = Convert.ToDouble(Classes.Config.value[i]);
            VAL_PFX.Text = slidertext("postfx", SLI_PFX.Value);

            i = Array.IndexOf(Classes.Config.propertyTL, "fsaa");
            SLI_FSAA.Tag = i;
            SLI_FSAA.Value = Convert.ToDouble(Classes.Config.value[i]);
            VAL_FSAA.Text = slidertext("fsaa", SLI_FSAA.Value);

            i = Array.IndexOf(Classes.Config.propertyTL, "ppaa");
            SLI_PPAA.Tag = i;
            SLI_PPAA.Value = Convert.ToDouble(Classes.Config.value[i]);
            VAL_PPAA.Text = slidertext("ppaa", SLI_PPAA.Value);

            i = Array.IndexOf(Classes.Config.propertyTL, "swlayerscount");
            SLI_SWLC.Tag = i;
            SLI_SWLC.Value = Convert.ToDouble(Classes.Config.value[i]);
            VAL_SWLC.Text = slidertext("swlayerscount", SLI_SWLC.Value);

            // terrainGrid is stored as a cell size but the slider holds a position from 0 to 4.
            // terrainGridSliderInit maps the stored string to that position, for example the
            // default "25" to 1.
            i = Array.IndexOf(Classes.Profile.propertyTL, "terraingrid");
            SLI_TG.Tag = i;
            SLI_TG.Value = terrainGridSliderInit(Classes.Profile.value[i]);
            VAL_TG.Text = slidertext("terraingrid", SLI_TG.Value);

            i = Array.IndexOf(Classes.Profile.propertyTL, "viewdistance");
            SLI_VD.Tag = i;
            // The view distance label uses the stored string directly plus " m", so "1600" shows
            // as "1600 m".
            VAL_VD.Text = Classes.Profile.value[i] + " m";
            SLI_VD.Value = Convert.ToDouble(Classes.Profile.value[i]);

            i = Array.IndexOf(Classes.Profile.propertyTL, "scenecomplexity");
            SLI_OQ.Tag = i;
            // complexityText takes a double, so the integer parsed here is widened. A value with a
            // decimal part makes Convert.ToInt32(string) throw.
            VAL_OQ.Text = complexityText(Convert.ToInt32(Classes.Profile.value[i]));
            SLI_OQ.Value = Convert.ToDouble(Classes.Profile.value[i]);

            i = Array.IndexOf(Classes.Profile.propertyTL, "shadingquality");
            SLI_SGQ.Tag = i;
            VAL_SGQ.Text = slidertext("shadingquality", Convert.ToDouble(Classes.Profile.value[i]));
            SLI_SGQ.Value = Convert.ToDouble(Classes.Profile.value[i]);

            i = Array.IndexOf(Classes.Profile.propertyTL, "shadowquality");
            SLI_SWQ.Tag = i;
            VAL_SWQ.Text = slidertext("shadowquality", Convert.ToDouble(Classes.Profile.value[i]));
            SLI_SWQ.Value = Convert.ToDouble(Classes.Profile.value[i]);

            i = Array.IndexOf(Classes.Profile.propertyTL, "shadowzdistance");
            SLI_SZD.Tag = i;
            SLI_SZD.Value = Convert.ToDouble(Classes.Profile.value[i]);
            // Shadow distance uses the separate range-based shadowZText, because its values are
            // distances rather than small level numbers.
            VAL_SZD.Text = shadowZText(SLI_SZD.Value);

            i = Array.IndexOf(Classes.Profile.propertyTL, "anisofilter");
            SLI_AF.Tag = i;
            // The anisotropic label is "x" followed by the stored string, for example "x4" for a
            // stored "4".
            VAL_AF.Text = "x" + Classes.Profile.value[i];
            SLI_AF.Value = Convert.ToDouble(Classes.Profile.value[i]);

            i = Array.IndexOf(Classes.Profile.propertyTL, "texquality");
            SLI_TQ.Tag = i;
            SLI_TQ.Value = Convert.ToDouble(Classes.Profile.value[i]);
            VAL_TQ.Text = slidertext("texquality", SLI_TQ.Value);

            i = Array.IndexOf(Classes.Profile.propertyTL, "texmemory");
            SLI_TM.Tag = i;
            SLI_TM.Value = Convert.ToDouble(Classes.Profile.value[i]);
            VAL_TM.Text = slidertext("texmemory", SLI_TM.Value);
            #endregion
            #region Initialize PlayerName
            i = Array.IndexOf(Classes.Profile.propertyTL, "playername");
            TXT_PN.Tag = i;
            // The stored name keeps its surrounding double quotes; every quote is removed for
            // display, and TXT_PN_TextChanged adds one at each end again.
            TXT_PN.Text = Classes.Profile.value[i].Replace("\"", "");
            #endregion
            // Nothing has changed since loading, so Save starts disabled with the pressed look and
            // TT_Save set. enableSaveButton reverses all three on the first edit.
            BTN_Save.IsEnabled = false;
            BTN_Save.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentTextDown) as SolidColorBrush;
            BTN_Save.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentButtonDown) as SolidColorBrush;
            TT_Save.IsHitTestVisible = true;
            string t;
            // Settings TextBlocks whose Tag contains the current Accent name are shown, and those
            // with a non-empty Tag that lacks it are hidden. Example: a Tag of "Dark Light" is
            // visible under Dark or Light and hidden under Classic. Convert.ToString of a null Tag
            // gives an empty string, so untagged blocks are left as they are.
            foreach (var child in SettingsGrid.Children)
            {
                if (child is TextBlock)
                {
                    t = Convert.ToString((child as TextBlock).Tag);
                    if (t.Length > 0 && t != null)
                    {
                        if (t.Contains(DayZ_Config_Tweak_tool.Properties.Settings.Default.Accent))
                        {
                            (child as TextBlock).Visibility = Visibility.Visible;
                        }
                        else
                        {
                            (child as TextBlock).Visibility = Visibility.Hidden;
                        }
                    }
                }
            }
            #region Initialize RO button
            // The read-only button appears when either file carried the read-only attribute.
            // BTN_RO_MouseUp clears both flags so saveconfig stops restoring the attribute.
            if (Classes.GlobalVars.wascfgRO || Classes.GlobalVars.wasprfRO)
            {
                BTN_RO.Visibility = Visibility.Visible;
            }
            else
            {
                BTN_RO.Visibility = Visibility.Hidden;
            }
            #endregion
            #region Initialize Data button
            // The check box mirrors ProvideData here; BTN_PD_MouseUp keeps the two in step
            // afterwards.
            if (Properties.Settings.Default.ProvideData)
            {
                CB_PD.IsChecked = true;
            }
            else
            {
                CB_PD.IsChecked = false;
            }
            #endregion
        }

        /// <summary>
        /// Sets every hover text and the two fixed panel messages.
        /// </summary>
        private void InitializeToolTips()
        {
            BTN_Close.ToolTip = "Closes the application.";
            BTN_Settings.ToolTip = "Opens/Closes the settings menu.";
            BTN_About.ToolTip = "Opens/Closes the about menu.";
            BTN_GNV.ToolTip = "New version will be downloaded from server to folder where this application is.\nPress here to download it now.";
            // The TT_ overlay and its button share one text, so the same explanation appears
            // whether the pointer meets the button or its overlay.
            TT_GeneralTweak.ToolTip = BTN_GeneralTweak.ToolTip = "This button disables mouse smoothing, disables aiming deadzone and sets 2 GPU settings to 1.\nThese are the optimal values for smoother gameplay with less input lag.\nNote: If this button is grey, it means that these settings are already optimal.";
            BTN_vsync.ToolTip = "Vsync forces game to sync with the monitor to prevent tearing on screen.\nDisable Vertical synchronization to slightly improve framerate and decrease input delay.";
            BTN_Windowed.ToolTip = "Windowed mode enables the game being launched in a window.\nThis isn't an optimization tweak, it's just a preferance.";
            BTN_ssaoEnabled.ToolTip = "Screen Space Ambient Occlusion gives depth to indirect shadows around objects and darkens the area around.\nDisable SSAO to moderately improve framerate.\nNote: This setting is automatically disabled if post processing is disabled.";
            SLI_HDR.ToolTip = "HDR Precision tweaks color depth and how brightness in scene is calculated.\nLower this value to slightly improve your framerate.";
            SLI_AToC.ToolTip = "Alpha to Coverage makes edges of trees/grass semi transparent.\nDisable this to slightly improve framerate.\nNote: This cannot be enabled if Antialiasing is disabled.";
            SLI_PFX.ToolTip = "Examples of post processing are blur, bloom and other visual finesse.\nDisable this to significantly increase framerate and better visual game feedback.";
            SLI_FSAA.ToolTip = "Antialiasing removes jagged edges around objects making them look more natural.\nDisable this to slightly improve framerate.\nNote: Disabled Antialiasing disables AToC.";
            SLI_PPAA.ToolTip = "Edge smoothing is related to antialiasing and smoothes edges around foliage and textures.\nDisable this to slightly improve your framerate.\nNote: First set of 4 values are for FXAA smoothing, other 4 are for SSAA.";
            SLI_SWLC.ToolTip = "Clouds are separate layers apart from the skybox which move according to weather.\nDisable this to significantly increase your framerate.";
            SLI_TG.ToolTip = "Terrain quality dictates how good terrain LODs behave in distance and how much grass is drawn.\nDisable this to significantly increase your framerate.";
            SLI_VD.ToolTip = "View distance is distance in which objects will be rendered into the scene.\nLower this to significantly increase your framerate.\nNote 1: Lowering this will also mean other players won't be visible to you if they're far.\nNote 2: While looking through scopes this value is automatically increased by some degree.";
            SLI_OQ.ToolTip = "Object quality/Scene Complexity dictates how much polygons will be rendered into the scene.\nLower this value to moderately increase framerate.\nNote 1: Lowering this too much will make even close models be displayed as low-poly versions\n        meaning they will look ugly and you won't be able to see through doors/windows properly.";
            SLI_SGQ.ToolTip = "Shading quality tweaks how lighting effects work. Such as reflections, etc.\nLower this value to moderately increase framerate.";
            SLI_SWQ.ToolTip = "Shadows quality defines how good shadows look like and how far they're rendered.\nLower this value to significantly increase framerate.";
            SLI_SZD.ToolTip = "Shadow height shows how far away shadows will be rendered.\nDisable or lower this value to moderately increase framerate.\nNote: If this is disabled, Shadow Quality should also be disabled, otherwise it has no effect.";
            SLI_AF.ToolTip = "Anisotropic filtering defines how good textures look in distance and at shallow angles.\nLower this to slightly increase framerate.\nNote: On most configurations this will not have any effect. You may as well leave it high.";
            SLI_TQ.ToolTip = "Texture detail defines at what resolution will textures be saved into memory.\nLower this if you have less memory to increase framerate, loading time and prevent stuttering.\nNote: Apart from memory issue, this also has no effect on framerate.";
            SLI_TM.ToolTip = "Texture memory tells the game how much VRAM do you have.\nPut this to auto to improve framerate and avoid stuttering.\nNote: I suggest avoiding other values and just set this always to Auto.";
            TXT_PN.ToolTip = "Customize your in-game name here to your liking.\nNote: You can set a longer name here than you can in the game's menu.";
            BTN_Donate.ToolTip = "You're not obliged to donate and you can use this application to your liking for as much as you like.\nBut donations are more than welcome for they will help me a lot in many ways.";
            // The save tooltip text says a gray button means nothing has changed, which matches
            // the pressed colors enableSaveButton and the save dialog steps switch between.
            TT_Save.ToolTip = BTN_Save.ToolTip = "Click here to save your configuration as you've set it on screen.\nYou will be asked if you want to create/overwrite your backup.\nIf this button is gray it means that you haven't changed anything yet.";
            BTN_RO.ToolTip = "One or more of the config files were set to \"Read only\".\nThis application will make them writeable for it's purpose but will restore them later.\nPress here if you want to keep the files writeable after application is closed.\nDon't change the setting while the app is running manually. It might get FUBAR.";
            BTN_PD.ToolTip = "This button lets you decide whether you want to provide your player name for statistical purposes.\nDisabling this will have ultimately negative impact on further development of the tool.\nI, as a developer, ask of you to leave this enabled.\nIf you really want to disable this, you may.";
            // PNWarn and SDN are not hover texts; their panels are shown by PNWarnCheck and
            // InitializeSDNotice.
            TXT_PNWarn.Text = "You do not have player name configuration setting.\nBecause it's required to have a name setting; a default name has been placed instead.\nClick on the Player name text box below and configure your In-game name.";
            TXT_SDN.Text = "For statistical purposes and advancement of this tool you are providing your dayz profile name.\n\nPurpose of this is to decide whether cloud based saves will be implemented or not and check via application download count.\nThis is automatically enabled but can be disabled via settings menu but I advise and ask of you to leave it enabled. Thank you!";
        }

        /// <summary>
        /// Fetches a text notice and shows it when it is new or has not been dismissed. The
        /// response's first line is a date used as the notice identity, the second is the title,
        /// and the rest is the body. Any failure, from the request through reading, is swallowed
        /// and no notice is shown.
        /// </summary>
        private void InitializeNotice()
        {
            try
            {
                WebRequest request = WebRequest.Create("http://dctt.example/notice.ver");
                WebResponse response = request.GetResponse();
                Stream dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                // ReadLine consumes the date and title lines, so ReadToEnd returns only the
                // remaining lines as the body, line breaks included.
                string noticeDate = reader.ReadLine();
                string noticeTitle = reader.ReadLine();
                string noticeBody = reader.ReadToEnd();
                reader.Close();
                // Example: stored date "A" and server date "B" show the notice and store "B".
                // After BTN_NC_MouseUp sets NoticeShown, a later start with "B" meets neither
                // condition and shows nothing. A new date shows it again even though NoticeShown
                // stays true.
                if (Properties.Settings.Default.NoticeDate != noticeDate || Properties.Settings.Default.NoticeShown == false)
                {
                    // The date is saved as soon as the notice is displayed, so the date comparison
                    // alone does not show the same notice again. NoticeShown then decides whether
                    // an undismissed one reappears.
                    Properties.Settings.Default.NoticeDate = noticeDate;
                    Properties.Settings.Default.Save();
                    TXT_Notice_Date.Text = noticeDate;
                    TXT_Notice_Title.Text = noticeTitle;
                    TXT_Notice_Body.Text = noticeBody;
                    NoticeGrid.Visibility = Visibility.Visible;
                }
                
            }
            catch
            {
                //Can't show notice so just ignore for now
            }
        }

        /// <summary>
        /// The data notice shows on every start until BTN_SDNC_MouseUp sets SDNoticeShown. That
        /// same click also turns ProvideData on.
        /// </summary>
        private void InitializeSDNotice()
        {
            if (Properties.Settings.Default.SDNoticeShown == false) { SDNoticeGrid.Visibility = Visibility.Visible; }
        }
        #endregion
        #region Events

        //Check Version after application is loaded
        private void DCTT_ContentRendered(object sender, EventArgs e)
        {
            // The version check runs after the content has rendered, so the window appears before
            // the synchronous request in CheckVersion holds up the UI thread.
            CheckVersion();
        }

        /// <summary>
        /// Shared pointer-enter handler for TextBlock buttons. It changes only the background, so a
        /// button keeps whatever text color it had.
        /// </summary>
        private void BTN_Control_ME(object sender, MouseEventArgs e)
        {
            TextBlock bg = (TextBlock)sender;

            bg.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentHover) as SolidColorBrush;
        }

        /// <summary>
        /// The leave handler restores the main colors only when the TextBlock is enabled. A button
        /// that disabled itself during the click, such as GeneralTweak, keeps its pressed look.
        /// </summary>
        private void BTN_Control_ML(object sender, MouseEventArgs e)
        {
            TextBlock bg = (TextBlock)sender;
            if (bg.IsEnabled == true)
            {
                bg.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
                bg.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
            }
        }

        /// <summary>
        /// The press look lasts until the element's own MouseUp handler sets its final colors.
        /// </summary>
        private void BTN_Control_MD(object sender, MouseButtonEventArgs e)
        {
            TextBlock bg = (TextBlock)sender;

            bg.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentButtonDown) as SolidColorBrush;
            bg.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentTextDown) as SolidColorBrush;
        }

        /// <summary>
        /// With unsaved changes (TT_Save false), this button opens or closes the close confirmation
        /// instead of exiting, and hides the save dialog first. With nothing unsaved, the first
        /// click closes an open notice and a further click closes the window.
        /// </summary>
        private void BTN_Close_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clearing fromUpdate cancels a pending update launch, so a later SaveOk only closes
            // the dialog instead of starting the downloaded file.
            if (Classes.GlobalVars.fromUpdate == true) { Classes.GlobalVars.fromUpdate = false; }
            if (TT_Save.IsHitTestVisible == false)
            {
                if (Classes.GlobalVars.fromUpdate == true) { Classes.GlobalVars.fromUpdate = false; }
                if (SaveGrid.Visibility == Visibility.Visible) { SaveGrid.Visibility = Visibility.Hidden; }
                if (CloseGrid.Visibility == Visibility.Hidden) { CloseGrid.Visibility = Visibility.Visible; }
                else { CloseGrid.Visibility = Visibility.Hidden; }
            }
            else
            {
                if (NoticeGrid.Visibility == Visibility.Visible) { NoticeGrid.Visibility = Visibility.Hidden; }
                else { Close(); }
            }
            // The sender is reset from its pressed look to normal colors, since the pointer-leave
            // handler has not run yet.
            TextBlock bg = (TextBlock)sender;
            bg.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
            bg.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
        }

        /// <summary>
        /// SaveGrid hosts every stage of the save dialog by toggling button groups: confirm,
        /// overwrite backup, create backup and final OK. Every other group is hidden first, so only
        /// the confirmation Yes/No pair is shown.
        /// </summary>
        private void BTN_Save_MouseUp(object sender, MouseButtonEventArgs e)
        {
            BTN_OB_Yes.Visibility = Visibility.Hidden;
            BTN_OB_No.Visibility = Visibility.Hidden;
            BTN_CB_Yes.Visibility = Visibility.Hidden;
            BTN_CB_No.Visibility = Visibility.Hidden;
            BTN_SM_Close.Visibility = Visibility.Hidden;
            SaveGrid.Visibility = Visibility.Visible;
            TXT_SaveMessage.Text = "Are you sure you want to save these settings?";
            BTN_SM_Yes.Visibility = Visibility.Visible;
            BTN_SM_No.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Settings toggles, but when About, Close or Save is open, that panel closes and Settings
        /// ends up visible whatever the toggle did. Example: About open and Settings hidden, the
        /// toggle shows Settings and the About branch hides About, leaving Settings shown.
        /// </summary>
        private void BTN_Settings_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (Classes.GlobalVars.fromUpdate == true) { Classes.GlobalVars.fromUpdate = false; }
            if (SettingsGrid.Visibility == Visibility.Visible) { SettingsGrid.Visibility = Visibility.Hidden; }
            else { SettingsGrid.Visibility = Visibility.Visible; }
            // These checks run after the toggle, so they can reopen Settings in the case where the
            // toggle just hid it.
            if (AboutGrid.Visibility == Visibility.Visible)
            {
                AboutGrid.Visibility = Visibility.Hidden;
                SettingsGrid.Visibility = Visibility.Visible;
            }
            if (CloseGrid.Visibility == Visibility.Visible)
            {
                CloseGrid.Visibility = Visibility.Hidden;
                SettingsGrid.Visibility = Visibility.Visible;
            }
            if (SaveGrid.Visibility == Visibility.Visible)
            {
                SaveGrid.Visibility = Visibility.Hidden;
                SettingsGrid.Visibility = Visibility.Visible;
            }
            BTN_Settings.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
            BTN_Settings.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
        }

        /// <summary>
        /// Mirror of the Settings handler: About toggles, and any other open panel closes while
        /// About stays visible.
        /// </summary>
        private void BTN_About_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (Classes.GlobalVars.fromUpdate == true) { Classes.GlobalVars.fromUpdate = false; }
            if (AboutGrid.Visibility == Visibility.Visible) { AboutGrid.Visibility = Visibility.Hidden; }
            else { AboutGrid.Visibility = Visibility.Visible; }
            if (SettingsGrid.Visibility == Visibility.Visible)
            {
                SettingsGrid.Visibility = Visibility.Hidden;
                AboutGrid.Visibility = Visibility.Visible;
            }
            if (CloseGrid.Visibility == Visibility.Visible)
            {
                CloseGrid.Visibility = Visibility.Hidden;
                AboutGrid.Visibility = Visibility.Visible;
            }
            if (SaveGrid.Visibility == Visibility.Visible)
            {
                SaveGrid.Visibility = Visibility.Hidden;
                AboutGrid.Visibility = Visibility.Visible;
            }
            BTN_About.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
            BTN_About.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
        }

        /// <summary>
        /// Writes the four target values into the arrays, with both frame-ahead settings at "1" and
        /// both profile numbers at "0". It then disables the button with its flag set and the
        /// pressed look, and enables saving. The lookups rely on CheckButtons having added all four
        /// keys.
        /// </summary>
        private void BTN_GeneralTweak_MouseUp(object sender, RoutedEventArgs e)
        {
            int i = Array.IndexOf(Classes.Config.propertyTL, "gpu_maxframesahead");
            Classes.Config.value[i] = "1";
            i = Array.IndexOf(Classes.Config.propertyTL, "gpu_detectedframesahead");
            Classes.Config.value[i] = "1";
            i = Array.IndexOf(Classes.Profile.propertyTL, "mousesmoothing");
            Classes.Profile.value[i] = "0";
            i = Array.IndexOf(Classes.Profile.propertyTL, "floatingzonearea");
            Classes.Profile.value[i] = "0";

            TextBlock bg = (TextBlock)sender;
            TT_GeneralTweak.IsHitTestVisible = true;
            bg.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentTextDown) as SolidColorBrush;
            bg.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentButtonDown) as SolidColorBrush;
            bg.IsEnabled = false;
            enableSaveButton();
        }

        /// <summary>
        /// Flips the stored value and the check box, and paints the hover look because the pointer
        /// is still over the button after release.
        /// </summary>
        private void BTN_vsync_MouseUp(object sender, MouseButtonEventArgs e)
        {
            boolswitch("vsync");
            TextBlock bg = (TextBlock)sender;
            bg.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
            bg.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentHover) as SolidColorBrush;
            enableSaveButton();
        }

        private void BTN_Windowed_MouseUp(object sender, MouseButtonEventArgs e)
        {
            boolswitch("windowed");
            TextBlock bg = (TextBlock)sender;
            bg.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
            bg.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentHover) as SolidColorBrush;
            enableSaveButton();
        }

        private void BTN_ssaoEnabled_MouseUp(object sender, MouseButtonEventArgs e)
        {
            boolswitch("ssaoenabled");
            TextBlock bg = (TextBlock)sender;
            bg.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
            bg.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentHover) as SolidColorBrush;
            enableSaveButton();
        }

        /// <summary>
        /// Builds a donation query string for a payment service and opens it. The item name is
        /// already percent-encoded, so it is concatenated as is, and the locale and currency are
        /// fixed codes.
        /// </summary>
        private void BTN_Donate_MouseUp(object sender, MouseButtonEventArgs e)
        {
            string BusinessID = "donations@dctt.example";
            string ItemName = "Donation%20for%20DayZ%20Config%20Tweak%20Tool.%20Thank%20You!";
            string lc = "HR";
            string curency = "EUR";

            string Query = "https://www.paypal.com/cgi-bin/webscr?cmd=_donations&business="
                    + BusinessID
                    + "&lc="
                    + lc
                    + "&item_name="
                    + ItemName
                    + "&currency_code="
                    + curency
                    + "&bn=PP%2dDonationsBF";


            // Process.Start with a URL string hands it to the shell, which opens it in the default
            // browser on the .NET Framework.
            System.Diagnostics.Process.Start(Query);
        }

        /// <summary>
        /// Opens a release discussion page in the default browser.
        /// </summary>
        private void BTN_DZF_MouseUp(object sender, MouseButtonEventArgs e)
        {
            string link = "https://forums.dayzgame.com/index.php?/topic/228617-release-dayz-config-tweak-tool/";

            System.Diagnostics.Process.Start(link);
        }

        private void BTN_DZRPF_MouseUp(object sender, MouseButtonEventArgs e)
        {
            string link = "http://www.dayzrp.com/t-Release-DayZ-Configuration-tool";

            System.Diagnostics.Process.Start(link);
        }

        /// <summary>
        /// Makes both files writable now and clears both was-read-only flags, so saveconfig no
        /// longer restores the attribute after writing. Both files are changed whichever one was
        /// read only, and the button then disables itself.
        /// </summary>
        private void BTN_RO_MouseUp(object sender, MouseButtonEventArgs e)
        {
            BTN_RO.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentButtonDown) as SolidColorBrush;
            BTN_RO.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentTextDown) as SolidColorBrush;
            Classes.GlobalVars.wascfgRO = false;
            Classes.GlobalVars.wasprfRO = false;
            FileInfo fi = new FileInfo(Classes.GlobalVars.cfg_path);
            fi.IsReadOnly = false;
            fi = new FileInfo(Classes.GlobalVars.prf_path);
            fi.IsReadOnly = false;
            BTN_RO.IsEnabled = false;
        }

        /// <summary>
        /// Downloads the build named after AvailableVersion into the current working directory,
        /// with AvailableVersion set by CheckVersion. DLPath keeps the target so SaveOk and
        /// UpdateCloseYes can start the file later. Progress and completion arrive through the two
        /// handlers below.
        /// </summary>
        private void BTN_GNV_MouseUp(object sender, MouseButtonEventArgs e)
        {
            //Download from site
            string link = "http://dctt.example/downloads/";
            // Example: an AvailableVersion of "2.1" gives a file named with "v2.1.exe" at the end,
            // placed after the download folder address.
            string onlinefile = "DayZ Config Tweak tool v" + DayZ_Config_Tweak_tool.Properties.Settings.Default.AvailableVersion + ".exe";

            PB_GNV.Fill = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentTextDown) as SolidColorBrush;
            using (WebClient DLWC = new WebClient())
            {
                string url = link + onlinefile;
                Classes.GlobalVars.DLPath = Environment.CurrentDirectory + "\\" + onlinefile;
                try
                {
                    // Only errors thrown while starting the download reach the catch below.
                    // Failures during the transfer are reported through DownloadFileCompleted
                    // instead.
                    DLWC.DownloadFileAsync(new Uri(url), Classes.GlobalVars.DLPath);
                    DLWC.DownloadProgressChanged += DLWC_DownloadProgressChanged;
                    DLWC.DownloadFileCompleted += DLWC_DownloadFileCompleted;
                }
                catch
                {
                    // When ProvideData is on, a failed start is reported the same way as a failed
                    // transfer.
                    MessageBox.Show("There was an error downloading the file.", Classes.GlobalVars.APPNAME, MessageBoxButton.OK, MessageBoxImage.Error);
                    if (Properties.Settings.Default.ProvideData)
                    {
                        AddDownloadToDB("Failed");
                    }
                }
            }
        }

        /// <summary>
        /// Clicking the note re-runs the version check, which rewrites this text with the result.
        /// </summary>
        private void TXT_Note_MouseUp(object sender, MouseButtonEventArgs e)
        {
            TXT_Note.Text = "Checking for new version. . .";
            CheckVersion();
        }

        /// <summary>
        /// Persisting NoticeShown stops the current notice from reappearing until the server date
        /// changes.
        /// </summary>
        private void BTN_NC_MouseUp(object sender, MouseButtonEventArgs e)
        {
            NoticeGrid.Visibility = Visibility.Hidden;
            Properties.Settings.Default.NoticeShown = true;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Dismissing the data notice also turns ProvideData on and saves both settings.
        /// </summary>
        private void BTN_SDNC_MouseUp(object sender, MouseButtonEventArgs e)
        {
            SDNoticeGrid.Visibility = Visibility.Hidden;
            Properties.Settings.Default.SDNoticeShown = true;
            Properties.Settings.Default.ProvideData = true;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Flips ProvideData and the check box together and saves right away. Every upload call
        /// site reads the setting at the moment it runs.
        /// </summary>
        private void BTN_PD_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (Properties.Settings.Default.ProvideData)
            {
                CB_PD.IsChecked = false;
                Properties.Settings.Default.ProvideData = false;
                Properties.Settings.Default.Save();
            }
            else
            {
                CB_PD.IsChecked = true;
                Properties.Settings.Default.ProvideData = true;
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Error and cancel are treated alike: a message box and a "Failed" record. On success a
        /// "Success" record is sent and the relaunch prompt opens. Either way the progress fill
        /// goes back to the background color.
        /// </summary>
        private void DLWC_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
            {
                MessageBox.Show("There was an error downloading the file.", Classes.GlobalVars.APPNAME, MessageBoxButton.OK, MessageBoxImage.Error);
                if (Properties.Settings.Default.ProvideData)
                {
                    AddDownloadToDB("Failed");
                }
            }
            else
            {
                // Success recording and the prompt are separate, so the prompt appears whether or
                // not data is provided.
                if (Properties.Settings.Default.ProvideData)
                {
                    AddDownloadToDB("Success");
                }
                UpdateCloseGrid.Visibility = Visibility.Visible;
                TXT_UpdateCloseMessage.Text = "New version downloaded. Do you want to close this and run the latest version?";
            }
            // Painting the fill with the background color hides the bar, though its width stays at
            // the last progress value.
            PB_GNV.Fill = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentBackground) as SolidColorBrush;
        }

        /// <summary>
        /// The fill width is the button width scaled by the percentage. Example: a 200-wide button
        /// at 37% gives 200 / 100 * 37 = 74. The button text shows "37%".
        /// </summary>
        private void DLWC_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // displays the percentage downloaded
            PB_GNV.Width = BTN_GNV.Width / 100 * e.ProgressPercentage;
            BTN_GNV.Text = Convert.ToString(e.ProgressPercentage) + "%";
        }

        /// <summary>
        /// Theme button handler. Clicking the current theme only repaints the hover look. Clicking
        /// another resets the shade to Default, stores the new Accent, repaints everything through
        /// InitializeAccent, and updates which settings TextBlocks are visible for the new theme.
        /// The settings are saved at the end either way.
        /// </summary>
        private void BTN_TH_Control_MU(object sender, MouseEventArgs e)
        {
            TextBlock bg = (TextBlock)sender;
            if (bg.Text == DayZ_Config_Tweak_tool.Properties.Settings.Default.Accent) // If selected button's text = current accent fo dont touch anything
            {
                bg.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
                bg.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentHover) as SolidColorBrush;
            }
            else // If not
            {
                // The shade is reset before InitializeAccent runs, so the new theme starts from
                // its own Default button colors rather than a colored shade chosen under the old
                // theme.
                Properties.Settings.Default.AccentShade = "Default";
                switch (bg.Text)
                {
                    case "Dark":
                        // bg.Text is the clicked theme's name; it must match one of
                        // InitializeAccent's theme cases exactly.
                        Properties.Settings.Default.Accent = bg.Text;
                        InitializeAccent();
                        if (Properties.Settings.Default.Accent == "Light")
                        {
                            BTN_TH_Light.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
                            BTN_TH_Light.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
                        }
                        if (Properties.Settings.Default.Accent == "Classic")
                        {
                            BTN_TH_Classic.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
                            BTN_TH_Classic.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
                        }
                        string t;
                        // The same Tag filter as InitializeButtons, matched against the clicked
                        // name, which now equals Accent.
                        foreach (var child in SettingsGrid.Children)
                        {
                            if (child is TextBlock)
                            {
                                t = Convert.ToString((child as TextBlock).Tag);
                                if (t.Length > 0 && t != null)
                                {
                                    if (t.Contains(bg.Text))
                                    {
                                        (child as TextBlock).Visibility = Visibility.Visible;
                                    }
                                    else
                                    {
                                        (child as TextBlock).Visibility = Visibility.Hidden;
                                    }
                                }
                            }
                        }
                        // InitializeAccent repainted the settings TextBlocks with the main shade,
                        // so the clicked one gets the hover look back while the pointer is still
                        // over it.
                        bg.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
                        bg.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentHover) as SolidColorBrush;
                        break;

                    case "Light":
                        Properties.Settings.Default.Accent = bg.Text;
                        InitializeAccent();
                        if (Properties.Settings.Default.Accent == "Dark")
                        {
                            BTN_TH_Dark.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
                            BTN_TH_Dark.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
                        }
                        if (Properties.Settings.Default.Accent == "Classic")
                        {
                            BTN_TH_Classic.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
                            BTN_TH_Classic.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
                        }
                        foreach (var child in SettingsGrid.Children)
                        {
                            if (child is TextBlock)
                            {
                                t = Convert.ToString((child as TextBlock).Tag);
                                if (t.Length > 0 && t != null)
                                {
                                    if (t.Contains(bg.Text))
                                    {
                                        (child as TextBlock).Visibility = Visibility.Visible;
                                    }
                                    else
                                    {
                                        (child as TextBlock).Visibility = Visibility.Hidden;
                                    }
                                }
                            }
                        }
                        bg.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
                        bg.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentHover) as SolidColorBrush;
                        break;

                    case "Classic":
                        Properties.Settings.Default.Accent = bg.Text;
                        InitializeAccent();
                        if (Properties.Settings.Default.Accent == "Dark")
                        {
                            BTN_TH_Dark.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
                            BTN_TH_Dark.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
                        }
                        if (Properties.Settings.Default.Accent == "Light")
                        {
                            BTN_TH_Light.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
                            BTN_TH_Light.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
                        }
                        foreach (var child in SettingsGrid.Children)
                        {
                            if (child is TextBlock)
                            {
                                t = Convert.ToString((child as TextBlock).Tag);
                                if (t.Length > 0 && t != null)
                                {
                                    if (t.Contains(bg.Text))
                                    {
                                        (child as TextBlock).Visibility = Visibility.Visible;
                                    }
                                    else
                                    {
                                        (child as TextBlock).Visibility = Visibility.Hidden;
                                    }
                                }
                            }
                        }
                        bg.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
                        bg.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentHover) as SolidColorBrush;
                        break;
                }
            }
            // Saving here persists both the new Accent and the colors InitializeAccent resolved
            // for it.
            DayZ_Config_Tweak_tool.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Shade button handler. Clicking the current shade only repaints the hover look. Otherwise
        /// the shade is stored and saved, then InitializeAccent repaints with the same theme.
        /// Unlike a theme change, settings TextBlock visibility is not touched.
        /// </summary>
        private void BTN_TS_Control_MU(object sender, MouseEventArgs e)
        {
            TextBlock bg = (TextBlock)sender;
            if (bg.Text == DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentShade)
            {
                bg.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
                bg.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentHover) as SolidColorBrush;
                return;
            }
            Properties.Settings.Default.AccentShade = bg.Text;
            Properties.Settings.Default.Save();
            InitializeAccent();
        }

        /// <summary>
        /// Slider hover paints both background and border, matching how InitializeAccent themes
        /// sliders.
        /// </summary>
        private void SLI_Control_ME(object sender, MouseEventArgs e)
        {
            Slider slider = (Slider)sender;
            slider.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentHover) as SolidColorBrush;
            slider.BorderBrush = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentHover) as SolidColorBrush;
        }

        private void SLI_Control_ML(object sender, MouseEventArgs e)
        {
            Slider slider = (Slider)sender;
            slider.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
            slider.BorderBrush = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
        }

        /// <summary>
        /// Every slider handler below follows the same steps: do nothing until construction ends,
        /// read the array index from Tag, refresh the label, store the value as a string, and
        /// enable saving.
        /// </summary>
        private void SLI_HDR_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string name = "hdrprecision";
            if (Classes.GlobalVars.isInitDone)
            {
                // Tag holds the boxed int from InitializeButtons. Convert.ToInt16 limits usable
                // indices to 32767.
                int i = Convert.ToInt16(SLI_HDR.Tag);
                VAL_HDR.Text = slidertext(name, SLI_HDR.Value);
                // Convert.ToString of a whole-number double has no decimal part, so a value of 16
                // is stored as "16", and saveconfig writes "HDRPrecision=16;".
                Classes.Config.value[i] = Convert.ToString(SLI_HDR.Value);
                enableSaveButton();
            }
        }

        private void SLI_AToC_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string name = "atoc";
            if (Classes.GlobalVars.isInitDone)
            {
                int i = Convert.ToInt16(SLI_AToC.Tag);
                VAL_AToC.Text = slidertext(name, SLI_AToC.Value);
                Classes.Config.value[i] = Convert.ToString(SLI_AToC.Value);
                enableSaveButton();
            }
        }

        private void SLI_PFX_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string name = "postfx";
            if (Classes.GlobalVars.isInitDone)
            {
                int i = Convert.ToInt16(SLI_PFX.Tag);
                VAL_PFX.Text = slidertext(name, SLI_PFX.Value);
                Classes.Config.value[i] = Convert.ToString(SLI_PFX.Value);
                enableSaveButton();
            }
        }

        private void SLI_FSAA_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string name = "fsaa";
            if (Classes.GlobalVars.isInitDone)
            {
                int i = Convert.ToInt16(SLI_FSAA.Tag);
                VAL_FSAA.Text = slidertext(name, SLI_FSAA.Value);
                Classes.Config.value[i] = Convert.ToString(SLI_FSAA.Value);
                enableSaveButton();
            }
        }

        private void SLI_PPAA_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string name = "ppaa";
            if (Classes.GlobalVars.isInitDone)
            {
                int i = Convert.ToInt16(SLI_PPAA.Tag);
                VAL_PPAA.Text = slidertext(name, SLI_PPAA.Value);
                Classes.Config.value[i] = Convert.ToString(SLI_PPAA.Value);
                enableSaveButton();
            }
        }

        private void SLI_SWLC_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string name = "swlayerscount";
            if (Classes.GlobalVars.isInitDone)
            {
                int i = Convert.ToInt16(SLI_SWLC.Tag);
                VAL_SWLC.Text = slidertext(name, SLI_SWLC.Value);
                Classes.Config.value[i] = Convert.ToString(SLI_SWLC.Value);
                enableSaveButton();
            }
        }

        /// <summary>
        /// The terrain slider stores a cell size, not its position. The conversion runs through
        /// terrainGridValue, the inverse of terrainGridSliderInit.
        /// </summary>
        private void SLI_TG_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string name = "terraingrid";
            if (Classes.GlobalVars.isInitDone)
            {
                int i = Convert.ToInt16(SLI_TG.Tag);
                VAL_TG.Text = slidertext(name, SLI_TG.Value);
                // Example: position 3 is stored as "6.25". A position outside 0 to 4 would be
                // stored as "0".
                Classes.Profile.value[i] = terrainGridValue(Convert.ToInt16(SLI_TG.Value));
                enableSaveButton();
            }
        }

        /// <summary>
        /// View distance writes two profile slots. The paired slot is found by position only, one
        /// after viewdistance, with no key check.
        /// </summary>
        private void SLI_VD_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Classes.GlobalVars.isInitDone)
            {
                int i = Convert.ToInt16(SLI_VD.Tag);
                // Example: slider at 1600 stores "1600" here and "1400" in the next slot, and the
                // label reads "1600 m".
                Classes.Profile.value[i] = Convert.ToString(SLI_VD.Value);
                Classes.Profile.value[i + 1] = Convert.ToString(SLI_VD.Value - 200); // Object view distance needs to be -200
                VAL_VD.Text = Classes.Profile.value[i] + " m";
                enableSaveButton();
            }
        }

        /// <summary>
        /// The label is derived from the raw scene complexity number by complexityText's bands, not
        /// by slidertext.
        /// </summary>
        private void SLI_OQ_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Classes.GlobalVars.isInitDone)
            {
                int i = Convert.ToInt16(SLI_OQ.Tag);
                Classes.Profile.value[i] = Convert.ToString(SLI_OQ.Value);
                VAL_OQ.Text = complexityText(SLI_OQ.Value);
                enableSaveButton();
            }
        }

        private void SLI_SGQ_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string name = "shadingquality";
            if (Classes.GlobalVars.isInitDone)
            {
                int i = Convert.ToInt16(SLI_SGQ.Tag);
                VAL_SGQ.Text = slidertext(name, SLI_SGQ.Value);
                Classes.Profile.value[i] = Convert.ToString(SLI_SGQ.Value);
                enableSaveButton();
            }
        }

        private void SLI_SWQ_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string name = "shadowquality";
            if (Classes.GlobalVars.isInitDone)
            {
                int i = Convert.ToInt16(SLI_SWQ.Tag);
                VAL_SWQ.Text = slidertext(name, SLI_SWQ.Value);
                Classes.Profile.value[i] = Convert.ToString(SLI_SWQ.Value);
                enableSaveButton();
            }
        }

        /// <summary>
        /// The label comes from shadowZText, so values above 2000 show "Error" while still being
        /// stored.
        /// </summary>
        private void SLI_SZD_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Classes.GlobalVars.isInitDone)
            {
                int i = Convert.ToInt16(SLI_SZD.Tag);
                VAL_SZD.Text = shadowZText(SLI_SZD.Value);
                Classes.Profile.value[i] = Convert.ToString(SLI_SZD.Value);
                enableSaveButton();
            }
        }

        /// <summary>
        /// The label is rebuilt from the stored string, so the slider value 8 shows "x8".
        /// </summary>
        private void SLI_AF_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (Classes.GlobalVars.isInitDone)
            {
                int i = Convert.ToInt16(SLI_AF.Tag);
                Classes.Profile.value[i] = Convert.ToString(SLI_AF.Value);
                VAL_AF.Text = "x" + Classes.Profile.value[i];
                enableSaveButton();
            }
        }

        private void SLI_TQ_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string name = "texquality";
            if (Classes.GlobalVars.isInitDone)
            {
                int i = Convert.ToInt16(SLI_TQ.Tag);
                VAL_TQ.Text = slidertext(name, SLI_TQ.Value);
                Classes.Profile.value[i] = Convert.ToString(SLI_TQ.Value);
                enableSaveButton();
            }
        }

        private void SLI_TM_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string name = "texmemory";
            if (Classes.GlobalVars.isInitDone)
            {
                int i = Convert.ToInt16(SLI_TM.Tag);
                VAL_TM.Text = slidertext(name, SLI_TM.Value);
                Classes.Profile.value[i] = Convert.ToString(SLI_TM.Value);
                enableSaveButton();
            }
        }

        /// <summary>
        /// Text box hover changes only the background; the leave and focus handlers decide what
        /// follows.
        /// </summary>
        private void TXT_Control_ME(object sender, MouseEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            txt.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentHover) as SolidColorBrush;
        }

        /// <summary>
        /// While the box has focus, leaving with the pointer keeps the focused colors set by the
        /// GotFocus handler.
        /// </summary>
        private void TXT_Control_ML(object sender, MouseEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            if (!txt.IsFocused)
            {
                txt.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
            }
        }

        /// <summary>
        /// Focus gives the pressed colors. On the first focus while the name warning is pending,
        /// the flag is cleared and the warning panel hidden, so it does not return.
        /// </summary>
        private void TXT_Control_GF(object sender, RoutedEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            txt.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentTextDown) as SolidColorBrush;
            txt.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentButtonDown) as SolidColorBrush;
            if (Classes.GlobalVars.ShouldPNWarn)
            {
                Classes.GlobalVars.ShouldPNWarn = false;
                PNWarningGrid.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Losing focus restores normal colors. A disabled box keeps what it had.
        /// </summary>
        private void TXT_Control_LF(object sender, RoutedEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            if (txt.IsEnabled == true)
            {
                txt.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
                txt.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
            }
        }

        /// <summary>
        /// Clicking empty space in the main grid moves focus to a slider, which takes focus from
        /// the name box so its lost-focus colors apply.
        /// </summary>
        private void MainGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SLI_HDR.Focus();
        }

        /// <summary>
        /// Each keystroke stores the name wrapped in double quotes. Example: typing abc stores
        /// "\"abc\"", which saveconfig writes as playerName="abc";.
        /// </summary>
        private void TXT_PN_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (Classes.GlobalVars.isInitDone)
            {
                int i = Convert.ToInt16(TXT_PN.Tag);
                Classes.Profile.value[i] = "\"" + TXT_PN.Text + "\"";
                enableSaveButton();
            }
        }

        /// <summary>
        /// Shared handler for every dialog button; the button's Tag string picks the step. Save
        /// flow: SaveYes asks to overwrite or create backups. Each of the four answers saves,
        /// disables Save and shows OK. SaveOk closes the dialog and, after an update prompt, starts
        /// the download. The close and update prompts use the remaining tags.
        /// </summary>
        private void BTN_DialogControl_MU(object sender, MouseButtonEventArgs e)
        {
            TextBlock bg = (TextBlock)sender;
            switch (bg.Tag.ToString())
            {
                // Confirming close exits at once; this branch is reached only when there were
                // unsaved changes.
                case "CloseYes":
                    Close();
                    break;

                case "CloseNo":
                    CloseGrid.Visibility = Visibility.Hidden;
                    break;

                case "SaveYes":
                    // The overwrite question needs both backup files to exist. With only one
                    // present, the create-backup path is used, and it overwrites the existing file
                    // and creates the missing one.
                    if (File.Exists(Classes.GlobalVars.cfg_backup_path) && File.Exists(Classes.GlobalVars.prf_backup_path))
                    {
                        TXT_SaveMessage.Text = "Would you like to overwrite your backup files?";
                        BTN_SM_Yes.Visibility = Visibility.Hidden;
                        BTN_SM_No.Visibility = Visibility.Hidden;
                        BTN_OB_Yes.Visibility = Visibility.Visible;
                        BTN_OB_No.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        TXT_SaveMessage.Text = "Would you like to create backup files?";
                        BTN_SM_Yes.Visibility = Visibility.Hidden;
                        BTN_SM_No.Visibility = Visibility.Hidden;
                        BTN_CB_Yes.Visibility = Visibility.Visible;
                        BTN_CB_No.Visibility = Visibility.Visible;
                    }
                    break;

                // Declining leaves the arrays edited in memory and Save enabled, so the user can
                // still save later.
                case "SaveNo":
                    BTN_SM_Yes.Visibility = Visibility.Hidden;
                    BTN_SM_No.Visibility = Visibility.Hidden;
                    TXT_SaveMessage.Text = "Settings were not saved.";
                    BTN_SM_Close.Visibility = Visibility.Visible;
                    break;

                case "OverwriteYes":
                    BTN_OB_Yes.Visibility = Visibility.Hidden;
                    BTN_OB_No.Visibility = Visibility.Hidden;
                    // Backups are copied before saveconfig, so they hold the files as they were on
                    // disk before this save.
                    File.Copy(Classes.GlobalVars.cfg_path, Classes.GlobalVars.cfg_backup_path, true);
                    File.Copy(Classes.GlobalVars.prf_path, Classes.GlobalVars.prf_backup_path, true);
                    // saveconfig rewrites both files from the arrays. After that, Save goes back
                    // to disabled with its flag set, because the arrays and the files now match.
                    saveconfig();
                    TXT_SaveMessage.Text = "Configuration saved.\nBackup config files were overwritten.";
                    BTN_Save.IsEnabled = false;
                    TT_Save.IsHitTestVisible = true;
                    BTN_SM_Close.Visibility = Visibility.Visible;
                    BTN_Save.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentTextDown) as SolidColorBrush;
                    BTN_Save.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentButtonDown) as SolidColorBrush;
                    // The save record names which backup choice was taken, and the user record
                    // sends the current name box text. Both are sent only when ProvideData is on.
                    if (Properties.Settings.Default.ProvideData)
                    {
                        AddSaveToDB("Overwrote the backup.");
                        AddUserToDB();
                    }
                    break;

                case "OverwriteNo":
                    BTN_OB_Yes.Visibility = Visibility.Hidden;
                    BTN_OB_No.Visibility = Visibility.Hidden;
                    saveconfig();
                    TXT_SaveMessage.Text = "Configuration saved.\nBackup config files were not touched.";
                    BTN_Save.IsEnabled = false;
                    TT_Save.IsHitTestVisible = true;
                    BTN_SM_Close.Visibility = Visibility.Visible;
                    BTN_Save.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentTextDown) as SolidColorBrush;
                    BTN_Save.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentButtonDown) as SolidColorBrush;
                    if (Properties.Settings.Default.ProvideData)
                    {
                        AddSaveToDB("Did not overwrite backup.");
                        AddUserToDB();
                    }
                    break;

                // Each file is copied with overwrite when its backup exists and without it
                // otherwise, so one missing backup does not block the other.
                case "CreateBackupYes":
                    BTN_CB_Yes.Visibility = Visibility.Hidden;
                    BTN_CB_No.Visibility = Visibility.Hidden;
                    if (File.Exists(Classes.GlobalVars.cfg_backup_path))
                    {
                        File.Copy(Classes.GlobalVars.cfg_path, Classes.GlobalVars.cfg_backup_path, true);
                    }
                    else
                    {
                        File.Copy(Classes.GlobalVars.cfg_path, Classes.GlobalVars.cfg_backup_path);
                    }
                    if (File.Exists(Classes.GlobalVars.prf_backup_path))
                    {
                        File.Copy(Classes.GlobalVars.prf_path, Classes.GlobalVars.prf_backup_path, true);
                    }
                    else
                    {
                        File.Copy(Classes.GlobalVars.prf_path, Classes.GlobalVars.prf_backup_path);
                    }
                    saveconfig();
                    TXT_SaveMessage.Text = "Configuration saved.\nBackup config files have been created.";
                    BTN_Save.IsEnabled = false;
                    TT_Save.IsHitTestVisible = true;
                    BTN_SM_Close.Visibility = Visibility.Visible;
                    BTN_Save.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentTextDown) as SolidColorBrush;
                    BTN_Save.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentButtonDown) as SolidColorBrush;
                    if (Properties.Settings.Default.ProvideData)
                    {
                        AddSaveToDB("Created a backup.");
                        AddUserToDB();
                    }
                    break;

                // Saves without touching backups. The rest matches the other three save answers.
                case "CreateBackupNo":
                    BTN_CB_Yes.Visibility = Visibility.Hidden;
                    BTN_CB_No.Visibility = Visibility.Hidden;
                    saveconfig();
                    TXT_SaveMessage.Text = "Configuration saved.\nBackup config files were not created.";
                    BTN_Save.IsEnabled = false;
                    TT_Save.IsHitTestVisible = true;
                    BTN_SM_Close.Visibility = Visibility.Visible;
                    BTN_Save.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentTextDown) as SolidColorBrush;
                    BTN_Save.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentButtonDown) as SolidColorBrush;
                    if (Properties.Settings.Default.ProvideData)
                    {
                        AddSaveToDB("Did not create a backup.");
                        AddUserToDB();
                    }
                    break;

                // fromUpdate is set only by UpdateCloseYes, so OK after an update-driven save
                // closes the window and starts the downloaded file. Otherwise OK just hides the
                // dialog.
                case "SaveOk":
                    if (Classes.GlobalVars.fromUpdate == true)
                    {
                        BTN_SM_Close.Visibility = Visibility.Hidden;
                        SaveGrid.Visibility = Visibility.Hidden;
                        // Close does not stop this method, so the downloaded file is still started
                        // after the window begins closing.
                        Close();
                        System.Diagnostics.Process.Start(Classes.GlobalVars.DLPath);
                    }
                    else
                    {
                        BTN_SM_Close.Visibility = Visibility.Hidden;
                        SaveGrid.Visibility = Visibility.Hidden;
                    }
                    break;

                // With unsaved changes, the update prompt turns into the save dialog and sets
                // fromUpdate, so OK at the end launches the new build. With nothing to save, it
                // closes and launches at once.
                case "UpdateCloseYes":
                    if (TT_Save.IsHitTestVisible == false)
                    {
                        UpdateCloseGrid.Visibility = Visibility.Hidden;
                        SettingsGrid.Visibility = Visibility.Hidden;
                        SaveGrid.Visibility = Visibility.Visible;
                        BTN_OB_Yes.Visibility = Visibility.Hidden;
                        BTN_OB_No.Visibility = Visibility.Hidden;
                        BTN_CB_Yes.Visibility = Visibility.Hidden;
                        BTN_CB_No.Visibility = Visibility.Hidden;
                        BTN_SM_Close.Visibility = Visibility.Hidden;
                        SaveGrid.Visibility = Visibility.Visible;
                        TXT_SaveMessage.Text = "Do you want to save your settings before relaunching the app?";
                        BTN_SM_Yes.Visibility = Visibility.Visible;
                        BTN_SM_No.Visibility = Visibility.Visible;
                        // fromUpdate is cleared again by the Close, Settings and About buttons, so
                        // leaving the dialog that way cancels the launch after saving.
                        Classes.GlobalVars.fromUpdate = true;
                    }
                    else
                    {
                        Close();
                        System.Diagnostics.Process.Start(Classes.GlobalVars.DLPath);
                    }
                    break;

                // Declining keeps the downloaded file at DLPath; the dialog just closes.
                case "UpdateCloseNo":
                    UpdateCloseGrid.Visibility = Visibility.Hidden;
                    break;
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Marks the state as unsaved. It acts only while Save is disabled, so repeated edits do
        /// not repaint it. Clearing TT_Save's flag is what Close and UpdateCloseYes test to detect
        /// unsaved changes.
        /// </summary>
        private void enableSaveButton()
        {
            if (BTN_Save.IsEnabled == false)
            {
                BTN_Save.IsEnabled = true;
                BTN_Save.Foreground = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentText) as SolidColorBrush;
                BTN_Save.Background = new BrushConverter().ConvertFromString(DayZ_Config_Tweak_tool.Properties.Settings.Default.AccentMain) as SolidColorBrush;
                TT_Save.IsHitTestVisible = false;
            }
        }

        /// <summary>
        /// Rewrites both files completely from the arrays. Only the first cfgLines and prfLines
        /// slots are written, each as property=value followed by a semicolon. Example: HDRPrecision
        /// with value "16" becomes "HDRPrecision=16;". The read-only attribute is removed before
        /// writing and put back afterwards when the matching was-read-only flag is still set.
        /// </summary>
        private void saveconfig()
        {
            #region Save config file
            FileInfo fi = new FileInfo(Classes.GlobalVars.cfg_path);
            if (fi.IsReadOnly) { fi.IsReadOnly = false; }
            // StreamWriter on a path replaces the file's contents, so slots not written here
            // disappear from the file.
            TextWriter text = new StreamWriter(Classes.GlobalVars.cfg_path);
            for (int i = 0; i < Classes.GlobalVars.cfgLines; i++)
            {
                string line = Classes.Config.property[i] + '=' + Classes.Config.value[i];
                text.WriteLine(line + ";");
            }
            text.Close();
            // The attribute is restored from the flag recorded at load, not from this call's
            // check, so a file BTN_RO made writable stays writable.
            if (Classes.GlobalVars.wascfgRO)
            {
                fi.IsReadOnly = true;
            }
            #endregion
            #region Save profile file
            fi = new FileInfo(Classes.GlobalVars.prf_path);
            if (fi.IsReadOnly) { fi.IsReadOnly = false; }
            TextWriter text2 = new StreamWriter(Classes.GlobalVars.prf_path);
            for (int i = 0; i < Classes.GlobalVars.prfLines; i++)
            {
                // Profile slots whose goodType is false are written back from their stored raw
                // line unchanged, so lines not parsed as key=value survive a save. Slots added by
                // CheckButtons are marked true and written as key=value.
                if (Classes.Profile.goodType[i])
                {
                    string line = Classes.Profile.property[i] + '=' + Classes.Profile.value[i];
                    text2.WriteLine(line + ";");
                }
                else
                {
                    text2.WriteLine(Classes.Profile.line[i] + "");
                }
            }
            text2.Close();
            if (Classes.GlobalVars.wasprfRO)
            {
                fi.IsReadOnly = true;
            }
            #endregion
        }

        /// <summary>
        /// Flips a toggle setting between "0" and "1" and sets its check box to match. Any stored
        /// value other than "0" counts as on and becomes "0". Example: "2" becomes "0". A name not
        /// listed leaves the value unchanged.
        /// </summary>
        private void boolswitch(string name)
        {
            int i = Array.IndexOf(Classes.Config.propertyTL, name); // vsync/windowed/ssaoenabled
            // The lookup assumes CheckButtons added the key; with index -1 this indexing would
            // throw.
            if (Classes.Config.value[i] == "0")
            {
                switch (name)
                {
                    default:
                        break;

                    case "vsync":
                        CB_vsync.SetCurrentValue(ToggleButton.IsCheckedProperty, true);
                        Classes.Config.value[i] = "1";
                        break;

                    case "windowed":
                        CB_Windowed.SetCurrentValue(ToggleButton.IsCheckedProperty, true);
                        Classes.Config.value[i] = "1";
                        break;

                    case "ssaoenabled":
                        CB_ssaoEnabled.SetCurrentValue(ToggleButton.IsCheckedProperty, true);
                        Classes.Config.value[i] = "1";
                        break;
                }
            }
            else
            {
                switch (name)
                {
                    default:
                        break;

                    case "vsync":
                        CB_vsync.SetCurrentValue(ToggleButton.IsCheckedProperty, false);
                        Classes.Config.value[i] = "0";
                        break;

                    case "windowed":
                        CB_Windowed.SetCurrentValue(ToggleButton.IsCheckedProperty, false);
                        Classes.Config.value[i] = "0";
                        break;

                    case "ssaoenabled":
                        CB_ssaoEnabled.SetCurrentValue(ToggleButton.IsCheckedProperty, false);
                        Classes.Config.value[i] = "0";
                        break;
                }
            }
        }

        /// <summary>
        /// Maps a slider position to the stored cell size, halving at each step: 0 gives "50", 1
        /// "25", 2 "12.5", 3 "6.25" and 4 "3.125". Any other position returns "0".
        /// </summary>
        private string terrainGridValue(int value)
        {
            switch (value)
            {
                case 0:
                    return "50";

                case 1:
                    return "25";

                case 2:
                    return "12.5";

                case 3:
                    return "6.25";

                case 4:
                    return "3.125";
            }
            return "0";
        }

        /// <summary>
        /// Inverse of terrainGridValue, using exact string matches. A stored string outside the
        /// five, such as "25.0", places the slider in the middle at 2.
        /// </summary>
        private double terrainGridSliderInit(string value)
        {
            switch (value)
            {
                case "50":
                    return 0;

                case "25":
                    return 1;

                case "12.5":
                    return 2;

                case "6.25":
                    return 3;

                case "3.125":
                    return 4;
            }
            return 2;
        }

        /// <summary>
        /// Bands include their lower bound. Example: 199999 is "Very low", 200000 (the CheckButtons
        /// default) is "Low", and 750000 or more is "Very high".
        /// </summary>
        private string complexityText(double value)
        {
            if (value < 100000)
            {
                return "Minimal";
            }
            if (value >= 100000 && value < 200000)
            {
                return "Very low";
            }
            if (value >= 200000 && value < 350000)
            {
                return "Low";
            }
            if (value >= 350000 && value < 500000)
            {
                return "Medium";
            }
            if (value >= 500000 && value < 750000)
            {
                return "High";
            }
            return "Very high";
        }

        /// <summary>
        /// Bands include their upper bound. Example: the default 50 is "Very low", 200 is "Very
        /// low" and 201 is "Low". Zero or less is "Disabled", and anything above 2000 returns
        /// "Error".
        /// </summary>
        private string shadowZText(double value)
        {
            if (value <= 0)
            {
                return "Disabled";
            }
            if (value > 0 && value <= 200)
            {
                return "Very low";
            }
            if (value > 200 && value <= 650)
            {
                return "Low";
            }
            if (value > 650 && value <= 1150)
            {
                return "Medium";
            }
            if (value > 1150 && value <= 1500)
            {
                return "High";
            }
            if (value > 1500 && value <= 2000)
            {
                return "Very high";
            }
            return "Error";
        }

        /// <summary>
        /// Returns the label for a slider value of the named setting. num is rounded to an int
        /// first with Convert.ToInt32, which rounds halves to the even neighbour (2.5 gives 2, 3.5
        /// gives 4). An unknown name or an unlisted value gives "Error".
        /// </summary>
        private string slidertext(string name, double num)
        {
            string initext = "";
            int value = Convert.ToInt32(num);
            switch (name)
            {
                // HDR precision is banded: 0 to 8 is "Low" (the default 8 included), 9 to 16 is
                // "Medium", 17 to 32 is "High", and anything else is "Error".
                case "hdrprecision":
                    switch (value)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                            initext = "Low";
                            break;

                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                            initext = "Medium";
                            break;

                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                        case 25:
                        case 26:
                        case 27:
                        case 28:
                        case 29:
                        case 30:
                        case 31:
                        case 32:
                            initext = "High";
                            break;

                        default:
                            initext = "Error";
                            break;
                    }
                    break;

                // Alpha to coverage labels: 0 is "Disabled", 1 to 9 share one label, and 10 to 15
                // each have their own case. Values above 15 give "Error".
                case "atoc":
                    switch (value)
                    {
                        case 0:
                            initext = "Disabled";
                            break;

                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9:
                            initext = "Very low";
                            break;

                        case 10:
                            initext = "Low";
                            break;

                        case 11:
                            initext = "Medium";
                            break;

                        case 12:
                            initext = "Low";
                            break;

                        case 13:
                            initext = "Medium";
                            break;

                        case 14:
                            initext = "High";
                            break;

                        case 15:
                            initext = "Very high";
                            break;

                        default:
                            initext = "Error";
                            break;
                    }
                    break;

                // Post-processing has six steps, 0 to 5, from "Disabled" to "Very high".
                case "postfx":
                    switch (value)
                    {
                        case 0:
                            initext = "Disabled";
                            break;

                        case 1:
                            initext = "Very low";
                            break;

                        case 2:
                            initext = "Low";
                            break;

                        case 3:
                            initext = "Medium";
                            break;

                        case 4:
                            initext = "High";
                            break;

                        case 5:
                            initext = "Very high";
                            break;

                        default:
                            initext = "Error";
                            break;
                    }
                    break;

                case "fsaa":
                    switch (value)
                    {
                        case 0:
                            initext = "Disabled";
                            break;

                        case 1:
                            initext = "Low";
                            break;

                        case 2:
                            initext = "Medium";
                            break;

                        case 3:
                            initext = "High";
                            break;

                        case 4:
                            initext = "Very high";
                            break;

                        default:
                            initext = "Error";
                            break;
                    }
                    break;

                // PPAA values 1 to 4 and 5 to 8 map to the same four labels, matching the
                // tooltip's two sets of four values. 0 is "Disabled".
                case "ppaa":
                    switch (value)
                    {
                        case 0:
                            initext = "Disabled";
                            break;

                        case 1:
                        case 5:
                            initext = "Low";
                            break;

                        case 2:
                        case 6:
                            initext = "Medium";
                            break;

                        case 3:
                        case 7:
                            initext = "High";
                            break;

                        case 4:
                        case 8:
                            initext = "Very high";
                            break;

                        default:
                            initext = "Error";
                            break;
                    }
                    break;

                // Cloud layer counts are labeled only at 0, 16, 32, 48, 64, 96 and 128, split at
                // 32 into two lookups. Any in-between value, such as 40, gives "Error".
                case "swlayerscount":
                    if (value > 32)
                    {
                        switch (value)
                        {
                            case 48:
                                initext = "Low";
                                break;

                            case 64:
                                initext = "Medium";
                                break;

                            case 96:
                                initext = "High";
                                break;

                            case 128:
                                initext = "Very high";
                                break;

                            default:
                                initext = "Error";
                                break;
                        }
                    }
                    else
                    {
                        switch (value)
                        {
                            case 0:
                                initext = "Disabled";
                                break;

                            case 16:
                                initext = "Minimal";
                                break;

                            case 32:
                                initext = "Very low";
                                break;

                            default:
                                initext = "Error";
                                break;
                        }
                    }
                    break;

                // Terrain labels take the slider position from terrainGridSliderInit, not the
                // stored cell size, so position 1 (cell size "25") is "Low".
                case "terraingrid":
                    switch (value)
                    {
                        case 0:
                            initext = "Very low";
                            break;

                        case 1:
                            initext = "Low";
                            break;

                        case 2:
                            initext = "Medium";
                            break;

                        case 3:
                            initext = "High";
                            break;

                        case 4:
                            initext = "Very high";
                            break;

                        default:
                            initext = "Error";
                            break;
                    }
                    break;

                // Shading quality is labeled only at 0, 1, 2, 4 and 8. The default 8 is "Very
                // high", and 3, 5, 6 or 7 give "Error".
                case "shadingquality":
                    switch (value)
                    {
                        case 0:
                            initext = "Very low";
                            break;

                        case 1:
                            initext = "Low";
                            break;

                        case 2:
                            initext = "Medium";
                            break;

                        case 4:
                            initext = "High";
                            break;

                        case 8:
                            initext = "Very high";
                            break;

                        default:
                            initext = "Error";
                            break;
                    }
                    break;

                // Shadow quality has six steps, 0 to 5. The CheckButtons default 0 is "Disabled".
                case "shadowquality":
                    switch (value)
                    {
                        case 0:
                            initext = "Disabled";
                            break;

                        case 1:
                            initext = "Very low";
                            break;

                        case 2:
                            initext = "Low";
                            break;

                        case 3:
                            initext = "Medium";
                            break;

                        case 4:
                            initext = "High";
                            break;

                        case 5:
                            initext = "Very high";
                            break;

                        default:
                            initext = "Error";
                            break;
                    }
                    break;

                // Texture quality has five steps. The CheckButtons default 2 is "Medium".
                case "texquality":
                    switch (value)
                    {
                        case 0:
                            initext = "Very low";
                            break;

                        case 1:
                            initext = "Low";
                            break;

                        case 2:
                            initext = "Medium";
                            break;

                        case 3:
                            initext = "High";
                            break;

                        case 4:
                            initext = "Very high";
                            break;

                        default:
                            initext = "Error";
                            break;
                    }
                    break;

                // Texture memory 0 to 3 are fixed sizes and 4 is "Auto", which is also the
                // CheckButtons default.
                case "texmemory":
                    switch (value)
                    {
                        case 0:
                            initext = "256MB";
                            break;

                        case 1:
                            initext = "512MB";
                            break;

                        case 2:
                            initext = "1GB";
                            break;

                        case 3:
                            initext = "2GB";
                            break;

                        case 4:
                            initext = "Auto";
                            break;

                        default:
                            initext = "Error";
                            break;
                    }
                    break;

                // An unknown setting name falls through to "Error" like an unlisted value.
                default:
                    initext = "Error";
                    break;
            }
            return initext;
        }

        /// <summary>
        /// Reads the first line of the remote version file into AvailableVersion, saves it, and
        /// compares it as an exact string with the resource version. Any difference shows the
        /// download button, whichever side is newer. Any exception shows the offline message, hides
        /// the button, and keeps the previous AvailableVersion.
        /// </summary>
        private void CheckVersion()
        {
            try
            {
                WebRequest request = WebRequest.Create("http://dctt.example/version.ver");
                WebResponse response = request.GetResponse();
                Stream dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                // The fetched value is saved even when it matches the running version, and
                // BTN_GNV_MouseUp and AddDownloadToDB read it later.
                Properties.Settings.Default.AvailableVersion = reader.ReadLine();
                reader.Close();
                Properties.Settings.Default.Save();
                // Comparison is an exact string match, so "2.1" and "2.1.0" count as different
                // versions.
                if (Properties.Settings.Default.AvailableVersion == DayZ_Config_Tweak_tool.Properties.Resources.Version)
                {
                    TXT_Note.Text = "You're running the latest version of the Application";
                    BTN_GNV.Visibility = Visibility.Hidden;
                }
                else
                {
                    TXT_Note.Text = "Version " + Properties.Settings.Default.AvailableVersion + " available. Download it via Settings menu.";
                    BTN_GNV.Visibility = Visibility.Visible;
                }
            }
            catch
            {
                // Errors from the request, the response or the save all land here, and no button
                // is offered.
                TXT_Note.Text = "Unable to check for new version. Either your internet connection is down or online resource is currently offline. Try again later.";
                BTN_GNV.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Only shows the name warning; hiding it happens in TXT_Control_GF when the name box gets
        /// focus.
        /// </summary>
        private void PNWarnCheck(bool warn)
        {
            if (warn)
            {
                PNWarningGrid.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Posts a save record as form data. The name is URL-encoded, while version and savetype
        /// are inserted as they are. UploadStringAsync with a null method sends a POST and returns
        /// without waiting, so nothing observes the result. Only errors thrown while starting the
        /// call are swallowed.
        /// </summary>
        private void AddSaveToDB(string savetype)
        {
            try
            {
                string URI = "http://dctt.example/API/save.php";
                // The name comes from the text box, not the stored quoted value, so no quotes are
                // sent.
                string myParameters = "username=" + WebUtility.UrlEncode(TXT_PN.Text) + "&version=" + DayZ_Config_Tweak_tool.Properties.Resources.Version + "&savetype=" + savetype;

                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    wc.UploadStringAsync(new Uri(URI), null, myParameters);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Posts just the URL-encoded current name, with the same fire-and-forget handling as
        /// AddSaveToDB.
        /// </summary>
        private void AddUserToDB()
        {
            try
            {
                string URI = "http://dctt.example/API/user.php";
                string myParameters = "username=" + WebUtility.UrlEncode(TXT_PN.Text);

                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    wc.UploadStringAsync(new Uri(URI), null, myParameters);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Posts a download outcome with the URL-encoded name, the success word, and the current
        /// and available versions as the from and to fields.
        /// </summary>
        private void AddDownloadToDB(string success)
        {
            try
            {
                string URI = "http://dctt.example/API/download.php";
                // The to field reads AvailableVersion as last stored by CheckVersion, which is the
                // version BTN_GNV_MouseUp named in the file it downloaded.
                string myParameters = "username=" + WebUtility.UrlEncode(TXT_PN.Text) + "&success=" + success + "&from=" + DayZ_Config_Tweak_tool.Properties.Resources.Version + "&to=" + Properties.Settings.Default.AvailableVersion;

                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    wc.UploadStringAsync(new Uri(URI), null, myParameters);
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
