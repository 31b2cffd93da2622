/*
 * Saves and restores a log file's highlighter state as plain text with one key:value line per
 * setting. Bare names are resolved to a per-user application-data folder with the .mhl extension.
 * WriteStateFile formats a HighlighterStateFile through WriteString, and ReadStateFile hands a
 * reader to ReadString, which parses the lines into a new HighlighterStateFile. While parsing,
 * ReadString also records each recognized line as a StateActionItem in a static list, in file
 * order. Callers read that list through Updates, and it is cleared at the start of every read.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Highlighter
{
    // used for recording a history of user-selected configurations performed while using the file
    internal class StateActionItem
    {
        /// <summary>
        /// Type is the line's key and Details its parsed value: a HighlightInformation,
        /// LogFileType, PlotScale, int, bool or string depending on the key.
        /// </summary>
        public readonly string Type;
        public readonly object Details;
        public StateActionItem(string type, object details)
        {
            Type = type;
            Details = details;
        }
    }

    /// <summary>
    /// Handles the saving and reading of state files
    /// </summary>
    internal class StateFileManager
    {
        private const string _defaultExten = ".mhl";


        //Keys for Highlighter parameters
        public const string KEY_REMOVE = "removeString";
        /// <summary>
        /// A line is key, colon, values; the three highlight keys carry term, color, search type
        /// and highlight type, the rest one value.
        /// </summary>
        public const string KEY_SHOW_ONLY = "onlyString";
        public const string KEY_HIGHLIGHT = "hilightString";
        public const string KEY_DELIMITER = "delimiter";
        public const string KEY_FILE_TYPE = "fileType";
        public const string KEY_PLOT_SCALE = "plotScale";
        public const string KEY_DATE_FIELD = "dateField";
        public const string KEY_TIME_FIELD = "timeField";
        public const string KEY_MD5        = "MD5";

        public const string KEY_CUMULATIVE_HIGHLIGHTS = "cumulative";
        public const string KEY_AUTO_SAVE_STATE = "autosave";
        /// <summary>
        /// Static and shared by all callers, so a read that fails part way leaves its partial
        /// entries here.
        /// </summary>
        private static List<StateActionItem> updates = new List<StateActionItem>();


        // default directory for state files is set to %APPDATA%/Mandiant/Highlighter
        private static string _defaultSaveDir = getLocalUserAppDir();

        

        /// <summary>
        /// Creates the default folder if needed and makes it the process's current directory, which
        /// affects every relative path opened later; only IOException is reported.
        /// </summary>
        public StateFileManager()
        {
            try
            {
                if (!Directory.Exists(_defaultSaveDir))
                {
                    Directory.CreateDirectory(_defaultSaveDir);
                }
                Directory.SetCurrentDirectory(_defaultSaveDir);
            }
            catch (IOException e)
            {
                MessageBox.Show("Could not create state file directory: " + e.Message);
            }
        }

        /// <summary>
        /// Adds a trailing backslash if none is present, then sets the current directory. Bare
        /// names in the static methods still resolve to the default folder; only relative paths
        /// passed with isFullPath set depend on this directory.
        /// </summary>
        public StateFileManager(String workingDir)
        {
            if (!(workingDir.EndsWith("\\") || workingDir.EndsWith("/")))
            {
                workingDir += "\\";
            }
            Directory.SetCurrentDirectory(workingDir);
        }

        /// <summary>
        /// Returns null if the file is absent, on IOException, or when ReadString fails to parse
        /// it; with isFullPath true the name is used as given.
        /// </summary>
        public static HighlighterStateFile ReadStateFile(String filename, bool isFullPath)
        {
            try
            {
                if (!isFullPath)
                {
                    filename = _defaultSaveDir + filename + _defaultExten;
                }
                if (!System.IO.File.Exists(filename))
                {
                    return null;
                }
                FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
                StreamReader reader = new StreamReader(fileStream);
                HighlighterStateFile state = ReadString(reader);
                reader.Close();
                fileStream.Close();
                return state;
            }
            catch (IOException e)
            {
                Console.WriteLine("Error in ReadStateFile: " + e.Source + "\n---> " + e.Message);
                return null;
            }
        }

        public static HighlighterStateFile ReadStateFile(String filename)
        {
            return ReadStateFile(filename, false);
        }
        /// <summary>
        /// Parse a string that represents the saved state
        /// </summary>
        private static HighlighterStateFile ReadString(StreamReader reader)
        {
            // Lines without a colon, such as the blank line WriteStateFile leaves at the end, are
            // skipped, and unknown keys are ignored. Any exception, such as a bad number or enum
            // name on one line, makes the whole read return null.
            try
            {
                HighlighterStateFile stateFile = new HighlighterStateFile();
                updates.Clear();
                //Temporary holders while we process the file
                string str;
                while ((str = reader.ReadLine()) != null)
                {
                    int index = str.IndexOf(':');
                    if (-1 == index)
                    {
                        continue;
                    }
                    HighlightInformation newHighlights = new HighlightInformation();

                    // Splits on commas without a backslash in front...
                    string[] vals = Regex.Split(str.Substring((index + 1)), @"(?<=[^\\]),");

                    // Non-highlight keys use vals[0], the text before the first comma that has a
                    // character other than a backslash in front of it. A line "delimiter:," keeps
                    // "," whole, because the lookbehind needs a character before the comma.
                    string key = str.Substring(0, index);

                    if (key.Equals(KEY_REMOVE) || key.Equals(KEY_HIGHLIGHT) || key.Equals(KEY_SHOW_ONLY))
                    {
                        // ...and a highlight's last three values hold no commas
                        vals = Regex.Split(str.Substring((index + 1)), @",(?=[^,]*(?:,[^,]*){0,2}$)");
                        // The split cuts only at the last three commas, since each cut must be
                        // followed by at most two more commas before the end. For example
                        // x\,y,1,2,3 gives x\,y, 1, 2 and 3, with numeric enum text accepted by
                        // Enum.Parse and the term becoming x,y. Fewer than three trailing fields
                        // make vals[3] throw.
                        newHighlights.Color = Color.FromArgb(Convert.ToInt32(vals[1]));
                        newHighlights.NumberOfWordHits = 0;
                        newHighlights.NumberOfLineHits = 0;
                        newHighlights.SearchType = (HighlightInformation.SearchTypeEnum)Enum.Parse(typeof(HighlightInformation.SearchTypeEnum), vals[2]);
                        newHighlights.HighlightType = (HighlightInformation.HighlightTypeEnum)Enum.Parse(typeof(HighlightInformation.HighlightTypeEnum), vals[3]);
                        vals[0] = Regex.Replace(vals[0], @"\\,", @",");
                        newHighlights.Term = vals[0];
                        // Duplicate terms are kept as separate entries in file order.
                        stateFile.HighlightedWords.Add(newHighlights);
                        updates.Add(new StateActionItem(key, newHighlights));
                    }
                    else if (key.Equals(KEY_FILE_TYPE))
                    {
                        // A repeated scalar key overwrites the earlier value here, while Updates
                        // keeps one entry per line.
                        stateFile.FileType = (LogFileType)Enum.Parse(typeof(LogFileType), vals[0]);
                        updates.Add(new StateActionItem(key, (LogFileType)Enum.Parse(typeof(LogFileType), vals[0])));
                    }
                    else if (key.Equals(KEY_DELIMITER))
                    {
                        stateFile.Delimiter = vals[0];
                        updates.Add(new StateActionItem(key, vals[0]));
                    }
                    else if (key.Equals(KEY_PLOT_SCALE))
                    {
                        stateFile.PlotScale = (PlotScale)Enum.Parse(typeof(PlotScale), vals[0]);
                        updates.Add(new StateActionItem(key, (PlotScale)Enum.Parse(typeof(PlotScale), vals[0])));
                    }
                    else if (key.Equals(KEY_DATE_FIELD))
                    {
                        stateFile.DateField = Convert.ToInt32(vals[0]);
                        updates.Add(new StateActionItem(key, Convert.ToInt32(vals[0])));
                    }
                    else if (key.Equals(KEY_TIME_FIELD))
                    {
                        stateFile.TimeField = Convert.ToInt32(vals[0]);
                        updates.Add(new StateActionItem(key, Convert.ToInt32(vals[0])));
                    }
                    else if (key.Equals(KEY_MD5))
                    {
                        stateFile.MD5 = vals[0];
                        updates.Add(new StateActionItem(key, vals[0]));
                    }
                    else if (key.Equals(KEY_CUMULATIVE_HIGHLIGHTS))
                    {
                        stateFile.Cumulative = Convert.ToBoolean(vals[0]);
                        updates.Add(new StateActionItem(key, Convert.ToBoolean(vals[0])));
                    }
                    else if (key.Equals(KEY_AUTO_SAVE_STATE))
                    {
                        stateFile.AutoSaveState = Convert.ToBoolean(vals[0]);
                        updates.Add(new StateActionItem(key, Convert.ToBoolean(vals[0])));
                    }
                }

                return stateFile;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error in ReadString: " + e.Source + "\n--> " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Deletes any existing file first, then writes everything in one WriteLine, which leaves a
        /// trailing blank line; returns false only on IOException.
        /// </summary>
        public static bool WriteStateFile(String filename, HighlighterStateFile stateFile, bool isFullPath)
        {
            try
            {
                if (!isFullPath)
                {
                    filename = _defaultSaveDir + filename + _defaultExten;
                }
                if (System.IO.File.Exists(filename))
                {
                    System.IO.File.Delete(filename);
                }
                FileStream fileStream = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.Write);
                StreamWriter writer = new StreamWriter(fileStream);
                writer.WriteLine(WriteString(stateFile));
                writer.Close();
                fileStream.Close();
            }
            catch (IOException e)
            {
                Console.WriteLine("Error in WriteStateFile: " + e.Source + "\n---> " + e.Message);
                return false;
            }
            return true;
        }

        public static bool WriteStateFile(String filename, HighlighterStateFile stateFile)
        {
            return WriteStateFile(filename, stateFile, false);
        }
        /// <summary>
        /// Write a string out, to save the current state
        /// </summary>
        private static String WriteString(HighlighterStateFile stateFile)
        {

            // Order is highlights, MD5, the two flags, then field settings; ReadString accepts
            // keys in any order.
            StringBuilder builder = new StringBuilder();
            foreach (HighlightInformation temp in stateFile.HighlightedWords)
            {
                // Others get their type's key, the term with commas escaped as \, the color as a
                // signed ARGB integer, and the two enum names, which are the four values
                // ReadString expects. Booleans below are written as True or False, which
                // Convert.ToBoolean reads back.
                if (temp.HighlightType != HighlightInformation.HighlightTypeEnum.Field)
                {
                    if (temp.HighlightType == HighlightInformation.HighlightTypeEnum.Remove) builder.Append(KEY_REMOVE);
                    else if (temp.HighlightType == HighlightInformation.HighlightTypeEnum.Highlight) builder.Append(KEY_HIGHLIGHT);
                    else if (temp.HighlightType == HighlightInformation.HighlightTypeEnum.Only) builder.Append(KEY_SHOW_ONLY);
                    builder.AppendLine(":" + temp.Term.Replace(",", @"\,") + "," + (temp.Hg.Color.ToArgb().ToString() + "," + temp.SearchType + "," + temp.HighlightType));
                }

            }

            if(stateFile.MD5.CompareTo("") != 0)
            {
                builder.AppendLine(KEY_MD5 + ":" + stateFile.MD5);
            }

            builder.AppendLine(KEY_CUMULATIVE_HIGHLIGHTS + ":" + stateFile.Cumulative);
            builder.AppendLine(KEY_AUTO_SAVE_STATE + ":" + stateFile.AutoSaveState);

            // With no delimiter, a reloaded state keeps the default UserDefined type and -1
            // fields.
            if (stateFile.Delimiter != null && stateFile.Delimiter.Length > 0)
            {
                builder.AppendLine(KEY_FILE_TYPE + ":" + stateFile.FileType.ToString());
                builder.AppendLine(KEY_DELIMITER + ":" + stateFile.Delimiter);
                if (stateFile.DateField > -1) builder.AppendLine(KEY_DATE_FIELD + ":" + stateFile.DateField);
                if (stateFile.TimeField > -1) builder.AppendLine(KEY_TIME_FIELD + ":" + stateFile.TimeField);
            }

            return builder.ToString();
        }


        /// <summary>
        /// Delete a state file from the default location.
        /// </summary>
        public static bool DeleteStateFile(String filename)
        {
            // Bare names only. File.Delete does not throw for a missing file, so that case returns
            // true; other failures are logged and return false.
            filename = _defaultSaveDir + filename + _defaultExten;

            try
            {
                System.IO.File.Delete(filename);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error in: " + e.Source + "\n\n" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy; the next read clears and refills it.
        /// </summary>
        public static List<StateActionItem> Updates
        {
            get { return updates; }
        }

        /* PRIVATE METHODS */

        // returns the path %APPDATA%/Mandiant/Highlighter
        private static String getLocalUserAppDir()
        {
            // ApplicationData plus a fixed two-level subfolder, with backslashes swapped for the
            // platform separator and a trailing separator kept.
            StringBuilder sb = new StringBuilder();
            String appLocal = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            sb.Append(appLocal);
            sb.Append(@"\Mandiant\Highlighter\".Replace('\\', Path.DirectorySeparatorChar));

            return sb.ToString();
        }

    }
}
