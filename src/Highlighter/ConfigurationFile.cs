/*
 * Keeps hotkey settings in an XML document whose root element is settings and whose child elements
 * are named by the static Hotkey...Key strings, each holding its value as text. The SettingsXML
 * property creates the document on first use: it tries hotkeys.config in the startup folder, and
 * if that load throws it builds an empty settings root. SetValue and GetValue work on that shared
 * document. GetValue falls back to the in-memory char properties when an element is missing. Save
 * writes the document to a caller-given path, and Read replaces it from one.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace Highlighter
{
    internal class ConfigurationFile
    {
        private XmlDocument _settingsXml = null;
        /// <summary>
        /// Root name used by SetValue and GetValue to build the XPath root/name, so a loaded
        /// document whose root has another name yields no entries.
        /// </summary>
        private string _xmlRoot = "settings";
        

        /// <summary>
        /// Default hotkey characters. GetValue returns one as a one-character string only when the
        /// document lacks the matching element; the setters change these fields alone, never the
        /// XML, so Save does not write them.
        /// </summary>
        private char _hkHighlight           = 'h';
        private char _hkHighlightClear      = 'a';
        private char _hkRemove              = 'r';
        private char _hkShowOnly            = 'o';
        private char _hkSetDelimiter        = 'd';
        private char _hkUniqueField         = 'u';
        private char _hkUniqueFieldClear    = 'l';
        private char _hkSetDateField        = 'z';
        private char _hkSetTimeField        = 'x';
        private char _hkSetDateTimeField    = 'c';
        private char _hkParseForHistogram   = 'v';
        private char _hkNext                = 'n';
        private char _hkPrev                = 'p';



        public ConfigurationFile()
        {
            // Reading Name forces the SettingsXML getter to run, so the document is loaded or
            // built as soon as the object exists.
            string tmp = SettingsXML.Name;
        }

        /// <summary>
        /// Loads fileName into the existing document in place of its content, dropping any
        /// exception. If the document is left without a root element, the next SettingsXML access
        /// reloads it from hotkeys.config.
        /// </summary>
        public void Read(string fileName)
        {
            try
            {
                SettingsXML.Load(fileName);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Writes only what the document holds, meaning values from SetValue or from disk; failures
        /// are shown in a message box rather than thrown.
        /// </summary>
        public void Save(string fileName)
        {
            try
            {
                SettingsXML.Save(fileName);
            }
            catch (Exception e)
            {
                MessageBox.Show("Could not save the hotkeys: " + e.Message, "ERROR");
            }
        }

        /// <summary>
        /// The document is rebuilt whenever the field is null or has no root element. The rebuild
        /// tries getConfigSaveFilePath first, and any exception, such as a missing or malformed
        /// file, leads to a declaration plus an empty settings element.
        /// </summary>
        private XmlDocument SettingsXML
        {
            get
            {
                if (_settingsXml == null || _settingsXml.DocumentElement == null)
                {
                    _settingsXml = new XmlDocument();

                    try
                    {
                        _settingsXml.Load(getConfigSaveFilePath());
                    }
                    catch (Exception e)
                    {
                        XmlDeclaration xmldecl = _settingsXml.CreateXmlDeclaration("1.0", "utf-8", "");
                        _settingsXml.AppendChild(xmldecl);
                        _settingsXml.AppendChild(_settingsXml.CreateNode(XmlNodeType.Element, _xmlRoot, ""));
                    }
                }

                return _settingsXml;
            }
        }


        /// <summary>
        /// Stores value as the text of the first element at root/name, for example
        /// SetValue("hkNext", "m") on a fresh document gives
        /// &lt;settings&gt;&lt;hkNext&gt;m&lt;/hkNext&gt;&lt;/settings&gt;; nothing reaches disk
        /// until Save.
        /// </summary>
        public void SetValue(string name, string value)
        {
            XmlElement nodeElement = null;
            // An invalid XPath built from name throws here and is handled like a missing element.
            try
            {
                nodeElement = (XmlElement)SettingsXML.SelectSingleNode(_xmlRoot + "/" + name);
            }
            catch (Exception e)
            {
                nodeElement = null;
            }


            if (nodeElement != null)
            {
                nodeElement.InnerText = value;
            }
            else
            {
                // New elements are appended under the node the XPath settings finds, so the root
                // must carry that name for this step to have a parent.
                nodeElement = SettingsXML.CreateElement(name);
                nodeElement.InnerText = value;
                SettingsXML.SelectSingleNode(_xmlRoot).AppendChild(nodeElement);
            }
        }

        public string GetValue(string name)
        {
            string value = "";
            try
            {
                // A missing element makes SelectSingleNode return null, so reading InnerText
                // throws and the catch picks a fallback; an element that exists but is empty
                // returns "" with no fallback.
                value = SettingsXML.SelectSingleNode(_xmlRoot + "/" + name).InnerText;
            }
            catch (Exception e)
            {
                // die gracefully if name not found.

                if (name.Equals(HotkeyHighlightKey))
                {
                    // Fallbacks use the current property value, which reflects setter calls: with
                    // no hkNext element and no setter call, GetValue("hkNext") returns "n".
                    value = HotkeyHighlight.ToString();
                }
                else if (name.Equals(HotkeyHighlightClearKey))
                {
                    value = HotkeyHighlightClear.ToString();
                }
                else if (name.Equals(HotkeyNextKey))
                {
                    // hkNext and hkPrev map to the NextHighlightedLine and PreviousHighlightedLine
                    // properties, and hkUniqueField maps to HotkeyUniqueFieldHighlight; names
                    // outside the key list yield "".
                    value = HotkeyNextHighlightedLine.ToString();
                }
                else if (name.Equals(HotkeyPreviousKey))
                {
                    value = HotkeyPreviousHighlightedLine.ToString();
                }
                else if (name.Equals(HotkeyParseForHistogramKey))
                {
                    value = HotkeyParseForHistogram.ToString();
                }
                else if (name.Equals(HotkeyRemoveKey))
                {
                    value = HotkeyRemove.ToString();
                }
                else if (name.Equals(HotkeySetDateFieldKey))
                {
                    value = HotkeySetDateField.ToString();
                }
                else if (name.Equals(HotkeySetDateTimeFieldKey))
                {
                    value = HotkeySetDateTimeField.ToString();
                }
                else if (name.Equals(HotkeySetDelimiterKey))
                {
                    value = HotkeySetDelimiter.ToString();
                }
                else if (name.Equals(HotkeySetTimeFieldKey))
                {
                    value = HotkeySetTimeField.ToString();
                }
                else if (name.Equals(HotkeyShowOnlyKey))
                {
                    value = HotkeyShowOnly.ToString();
                }
                else if (name.Equals(HotkeyUniqueFieldKey))
                {
                    value = HotkeyUniqueFieldHighlight.ToString();
                }
                else if (name.Equals(HotkeyUniqueFieldClearKey))
                {
                    value = HotkeyUniqueFieldClear.ToString();
                }
                else
                {
                    value = "";
                }

            }

            return value;
        }

        private static string getConfigSaveDir()
        {
            return Application.StartupPath;
        }

        /// <summary>
        /// SettingsXML loads from this path on first use, while Save and Read use whatever path the
        /// caller passes.
        /// </summary>
        public static string getConfigSaveFilePath()
        {
            return Path.Combine(getConfigSaveDir(), "hotkeys.config");
        }


         /* SHORTCUT KEYS */

        public Char HotkeyHighlight
        {
            // Each hotkey property touches only its char field, so a change is persisted only if
            // the caller also calls SetValue with the matching key.
            get { return this._hkHighlight; }
            set { this._hkHighlight = value; }
        }

        public Char HotkeyRemove
        {
            get { return this._hkRemove; }
            set { this._hkRemove = value; }
        }

        public Char HotkeyShowOnly
        {
            get { return this._hkShowOnly; }
            set { this._hkShowOnly= value; }
        }

        public Char HotkeyHighlightClear
        {
            get { return this._hkHighlightClear; }
            set { this._hkHighlightClear = value; }
        }

        public Char HotkeyUniqueFieldHighlight
        {
            get { return this._hkUniqueField; }
            set { this._hkUniqueField = value; }
        }

        public Char HotkeyUniqueFieldClear
        {
            get { return this._hkUniqueFieldClear ; }
            set { this._hkUniqueFieldClear = value; }
        }

        public Char HotkeySetDateField
        {
            get { return this._hkSetDateField; }
            set { this._hkSetDateField = value; }
        }

        public Char HotkeySetTimeField
        {
            get { return this._hkSetTimeField; }
            set { this._hkSetTimeField = value; }
        }

        public Char HotkeySetDateTimeField
        {
            get { return this._hkSetDateTimeField; }
            set { this._hkSetDateTimeField = value; }
        }

        public Char HotkeySetDelimiter
        {
            get { return this._hkSetDelimiter; }
            set { this._hkSetDelimiter = value; }
        }

        public Char HotkeyParseForHistogram
        {
            get { return this._hkParseForHistogram; }
            set { this._hkParseForHistogram = value; }
        }

        public Char HotkeyNextHighlightedLine
        {
            get { return this._hkNext; }
            set { this._hkNext = value; }
        }

        public Char HotkeyPreviousHighlightedLine
        {
            get { return this._hkPrev; }
            set { this._hkPrev = value; }
        }


        /// <summary>
        /// Element names in the XML file. GetValue matches against them with case-sensitive ordinal
        /// String.Equals, so "hkhighlight" gets the empty fallback.
        /// </summary>
        public static String HotkeyHighlightKey
        {
            get { return "hkHighlight"; }
        }

        public static String HotkeyRemoveKey
        {
            get { return "hkRemove"; }
        }

        public static String HotkeyHighlightClearKey
        {
            get { return "hkHighlightClear"; }
        }

        public static String HotkeyNextKey
        {
            get { return "hkNext"; }
        }

        public static String HotkeyParseForHistogramKey
        {
            get { return "hkParseForHistogram"; }
        }

        public static String HotkeyPreviousKey
        {
            get { return "hkPrev"; }
        }

        public static String HotkeySetDateFieldKey 
        {
            get { return "hkSetDateField"; }
        }


        public static String HotkeySetDateTimeFieldKey 
        {
            get { return "hkSetDateTimeField"; }
        }

        public static String HotkeySetTimeFieldKey
        {
            get { return "hkSetTimeField"; }
        }

        public static String HotkeyShowOnlyKey 
        {
            get { return "hkShowOnly"; }
        }

        public static String HotkeyUniqueFieldClearKey 
        {
            get { return "hkUniqueFieldClear"; }
        }

        public static String HotkeyUniqueFieldKey
        {
            get { return "hkUniqueField"; }
        }

        public static String HotkeySetDelimiterKey 
        {
            get { return "hkSetDelimiter"; }
        }
    }
}
