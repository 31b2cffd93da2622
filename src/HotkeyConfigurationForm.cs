/*
 * Builds one label and one single-character text box for each row of a fixed table of
 * configuration keys and captions, and fills each box from a ConfigurationManager. OK first checks
 * that no box is empty. It then writes every box back under its key, saves the configuration and
 * closes with DialogResult.OK. An empty box shows an error and leaves the form open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Highlighter
{
    /// <summary>
    /// Edits the hotkeys and saves them to hotkeys.config beside the program.
    /// </summary>
    public partial class HotkeyConfigurationForm : Form
    {
        /// <summary>
        /// Each row pairs a configuration key with its caption, and row order sets the on-screen
        /// order. The keys must be distinct, because _keyBoxes.Add throws on a repeated key.
        /// </summary>
        private static readonly string[,] _hotkeys = new string[,] {
            { ConfigurationFile.HotkeyHighlightKey, "Highlight selection" },
            { ConfigurationFile.HotkeyHighlightClearKey, "Clear all highlights" },
            { ConfigurationFile.HotkeyNextKey, "Next highlighted line" },
            { ConfigurationFile.HotkeyPreviousKey, "Previous highlighted line" },
            { ConfigurationFile.HotkeyRemoveKey, "Remove lines containing selection" },
            { ConfigurationFile.HotkeyShowOnlyKey, "Show only lines containing selection" },
            { ConfigurationFile.HotkeySetDelimiterKey, "Set delimiter" },
            { ConfigurationFile.HotkeyUniqueFieldKey, "Uniquely highlight field values" },
            { ConfigurationFile.HotkeyUniqueFieldClearKey, "Clear field highlights" },
            { ConfigurationFile.HotkeySetDateFieldKey, "Set date field" },
            { ConfigurationFile.HotkeySetTimeFieldKey, "Set time field" },
            { ConfigurationFile.HotkeySetDateTimeFieldKey, "Set date/time field" },
            { ConfigurationFile.HotkeyParseForHistogramKey, "Parse date/time" }
        };
        private Dictionary<string, TextBox> _keyBoxes = new Dictionary<string, TextBox>();
        private ConfigurationManager _configManager = new ConfigurationManager();

        /// <summary>
        /// Constructor
        /// </summary>
        public HotkeyConfigurationForm()
        {
            InitializeComponent();
            for (int i = 0; i < _hotkeys.GetLength(0); i++)
            {
                TextBox keyBox = new TextBox();
                keyBox.Name = _hotkeys[i, 0];
                keyBox.MaxLength = 1;
                // Rows are 26 pixels apart: row 2 puts its box at y = 64 and its label at y = 67,
                // 3 pixels lower.
                keyBox.Bounds = new Rectangle(240, 12 + i * 26, 30, 20);
                // The boxes start with the values held by this form's own ConfigurationManager,
                // the same instance that OK later saves.
                keyBox.Text = _configManager.GetValue(_hotkeys[i, 0]);
                Label keyLabel = new Label();
                keyLabel.Text = _hotkeys[i, 1];
                keyLabel.Bounds = new Rectangle(12, 15 + i * 26, 220, 20);
                this.Controls.Add(keyLabel);
                this.Controls.Add(keyBox);
                _keyBoxes.Add(_hotkeys[i, 0], keyBox);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Every box is checked before any value is written, so a failed check leaves the
            // configuration manager unchanged.
            foreach (TextBox keyBox in _keyBoxes.Values)
            {
                if (keyBox.Text.Length == 0)
                {
                    MessageBox.Show("Every hotkey needs a key.", "ERROR");
                    return;
                }
            }
            foreach (KeyValuePair<string, TextBox> keyBox in _keyBoxes)
            {
                _configManager.SetValue(keyBox.Key, keyBox.Value.Text);
            }
            _configManager.Save(ConfigurationFile.getConfigSaveFilePath());
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
