/*
 * Chooses localized button images, a temperature bar image and compass labels for the main form
 * from a language code. SetImageLanguage reduces the selected culture name to one of six codes. It
 * then reapplies the last connect and disconnect pressed states, so both button images switch to
 * the new language at once. The two setters remember the state and swap the main form's picture
 * boxes to the matching pressed or released image. They do nothing while the main form is not set.
 */
using System;
using System.Drawing;
using AcuVis2.Resources;

namespace AcuVis2
{
    public static class Image_language
    {
        /// <summary>
        /// Holds one of en, zh, fr, es, ko or ja once SetImageLanguage has run. Before that it is
        /// null: no setter branch matches, so images stay unchanged, and TemperatureBarImage
        /// returns the English bar.
        /// </summary>
        static string lang;

        /// <summary>
        /// Last values given to the setters, kept so that a language change redraws the same
        /// pressed state.
        /// </summary>
        static bool ConnectState = false;   // connect vs disconnect on connect/disconnect button
        static bool DisconnectState = false;
        /// <summary>
        /// Read on each access, so the setters test the main form for null at the moment of use.
        /// </summary>
        static AcuVis2_main m { get { return AcuVis2_main.mainform; } }

        public static void SetImageLanguage( String selectedLang )
        {
            // Null becomes empty, and anything that does not start with a listed code falls back
            // to en. For example, "fr-CA" gives fr and "de-DE" gives en. " ZH-Hans" gives zh after
            // trimming and lowering.
            if (selectedLang == null) selectedLang = "";
            selectedLang = selectedLang.ToLower().Trim();
            lang = "en";
            if (selectedLang.StartsWith("zh")) lang = "zh";
            if (selectedLang.StartsWith("fr")) lang = "fr";
            if (selectedLang.StartsWith("es")) lang = "es";
            if (selectedLang.StartsWith("ko")) lang = "ko";
            if (selectedLang.StartsWith("ja")) lang = "ja";
            ConnectPressed = ConnectState;
            DisconnectPressed = DisconnectState;
        }
        public static void SetUnconnectedImages()
        {
            ConnectPressed = false;
            DisconnectPressed = false;
        }
        public static bool ConnectPressed
        {
            set
            {
                // With no main form the state is not stored either, so the earlier saved state is
                // what a later language change restores.
                if (m == null) return;
                ConnectState = value;
                if (lang == "en")
                {
                    if (value)
                        m.picBigGreenConnectButton.Image = Resources.Resources.big_green_connect_button_pressed;
                    else
                        m.picBigGreenConnectButton.Image = Resources.Resources.big_green_connect_button;
                }
                if (lang == "zh")
                {
                    if (value)
                        m.picBigGreenConnectButton.Image = Resources.Resources.connect_pressed_zh;
                    else
                        m.picBigGreenConnectButton.Image = Resources.Resources.connect_zh;
                }
                if (lang == "fr")
                {
                    if (value)
                        m.picBigGreenConnectButton.Image = Resources.Resources.connect_pressed_fr;
                    else
                        m.picBigGreenConnectButton.Image = Resources.Resources.connect_fr;
                }
                if (lang == "es")
                {
                    if (value)
                        m.picBigGreenConnectButton.Image = Resources.Resources.connect_pressed_es;
                    else
                        m.picBigGreenConnectButton.Image = Resources.Resources.connect_es;
                }
                if (lang == "ko")
                {
                    if (value)
                        m.picBigGreenConnectButton.Image = Resources.Resources.connect_pressed_ko;
                    else
                        m.picBigGreenConnectButton.Image = Resources.Resources.connect_ko;
                }
                if (lang == "ja")
                {
                    if (value)
                        m.picBigGreenConnectButton.Image = Resources.Resources.connect_pressed_ja;
                    else
                        m.picBigGreenConnectButton.Image = Resources.Resources.connect_ja;
                }
            }
        }
        public static bool DisconnectPressed
        {
            set
            {
                if (m == null) return;
                DisconnectState = value;
                if (lang == "en")
                {
                    if (value)
                        m.picDisconnect.Image = Resources.Resources.Disconnect_button_pressed;
                    else
                        m.picDisconnect.Image = Resources.Resources.Disconnect_button;
                }
                if (lang == "zh")
                {
                    if (value)
                        m.picDisconnect.Image = Resources.Resources.Disconnect_pressed_zh;
                    else
                        m.picDisconnect.Image = Resources.Resources.Disconnect_zh;
                }
                if (lang == "fr")
                {
                    if (value)
                        m.picDisconnect.Image = Resources.Resources.Disconnect_pressed_fr;
                    else
                        m.picDisconnect.Image = Resources.Resources.Disconnect_fr;
                }
                if (lang == "es")
                {
                    if (value)
                        m.picDisconnect.Image = Resources.Resources.Disconnect_pressed_es;
                    else
                        m.picDisconnect.Image = Resources.Resources.Disconnect_es;
                }
                if (lang == "ko")
                {
                    if (value)
                        m.picDisconnect.Image = Resources.Resources.Disconnect_pressed_ko;
                    else
                        m.picDisconnect.Image = Resources.Resources.Disconnect_ko;
                }
                if (lang == "ja")
                {
                    if (value)
                        m.picDisconnect.Image = Resources.Resources.Disconnect_pressed_ja;
                    else
                        m.picDisconnect.Image = Resources.Resources.Disconnect_ja;
                }
            }
        }

        /// <summary>
        /// Falls back to the English bar for en and for an unset language.
        /// </summary>
        public static Bitmap TemperatureBarImage
        {
            get
            {
                if (lang == "zh") return Resources.Resources.temp_sensor_zh;
                if (lang == "fr") return Resources.Resources.temp_sensor_fr;
                if (lang == "es") return Resources.Resources.temp_sensor_es;
                if (lang == "ko") return Resources.Resources.temp_sensor_ko;
                if (lang == "ja") return Resources.Resources.temp_sensor_ja;
                return Resources.Resources.temp_sensor;						// en
            }
        }

        /// <summary>
        /// Uses its own argument, not the stored code. Spanish and any unlisted code keep the
        /// English labels. Each array lists eight points clockwise from north. A null argument
        /// throws at Trim.
        /// </summary>
        public static String[] CardinalPointLanguage(String lang)
        {
            String[] ret = new String[] { "N", "NE", "E", "SE", "S", "SW", "W", "NW" };  // English
            String x = lang.Trim().ToLower();
            if (x.StartsWith("zh")) ret = new String[] { "北", "东北", "东", "东南", "南", "西南", "西", "西北" };
            if (x.StartsWith("fr")) ret = new String[] { "N", "NE", "E", "SE", "S", "SO", "O", "NO" };
            if (x.StartsWith("ko")) ret = new String[] { "북", "북동", "동", "남동", "남", "남서", "서", "북서" };
            if (x.StartsWith("ja")) ret = new String[] { "北", "北東", "東", "南東", "南", "南西", "西", "北西" };
            return ret;
        }

    }
}
