using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Highlighter.Tests
{
    /// <summary>
    /// Reaches the private members that MainForm joins its parts with, and writes logs to read.
    /// </summary>
    internal static class FormHelper
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, All).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, All).SetValue(target, value);
        }

        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, All, null, args.Select(a => a.GetType()).ToArray(), null);
            return m.Invoke(target, args);
        }

        /// <summary>
        /// Calls a menu item's Click handler.
        /// </summary>
        public static void Click(object target, string handler)
        {
            target.GetType().GetMethod(handler, All).Invoke(target, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Selects text on one line of the main window's text pane, as a mouse drag does.
        /// </summary>
        public static void Select(MainForm form, int line, int start, int end)
        {
            ZentaDor.NextBox.SelectRegion selection = new ZentaDor.NextBox.SelectRegion();
            selection.StartingLine = selection.EndingLine = line;
            selection.StartingOffset = start;
            selection.EndingOffset = end;
            Get<ZentaDor.NextBox>(form, "nextBox1").Selection = selection;
        }

        public static string WriteLog(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "hl-" + Guid.NewGuid().ToString("N") + ".log");
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Runs an action, answering each dialog it opens: answer returns true for a dialog it has answered.
        /// </summary>
        public static void Answering(Action action, Func<Form, bool> answer)
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.Visible && answer(f))
                    {
                        return;
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
            }
        }

        /// <summary>
        /// Runs an action, closing every message box, and every report of an unhandled exception, it opens; returns their texts.
        /// </summary>
        public static List<string> AnsweringMessageBoxes(Action action)
        {
            List<string> texts = new List<string>();
            Answering(action, f =>
            {
                if (!f.GetType().Name.Contains("MessageBox") && !(f is ThreadExceptionDialog))
                    return false;
                texts.Add(f.Text + ": " + (f is ThreadExceptionDialog ? "" : Get<string>(f, "msgbox_text")) + " " + string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
                f.Close();
                return true;
            });
            return texts;
        }

        /// <summary>
        /// Presses the Cancel button of a dialog that has one.
        /// </summary>
        public static bool PressCancel(Form f)
        {
            Button cancel = Descendants(f).OfType<Button>().FirstOrDefault(b => b.Text == "Cancel");
            if (cancel == null)
                return false;
            cancel.PerformClick();
            return true;
        }

        /// <summary>
        /// Runs an action, answering the one dialog of type T it opens with OK.
        /// </summary>
        public static void AnsweringOK<T>(Action action, Action<T> fill) where T : Form
        {
            Answering(action, f =>
            {
                if (!(f is T))
                    return false;
                fill((T)f);
                f.DialogResult = DialogResult.OK;
                return true;
            });
        }

        public static IEnumerable<Control> Descendants(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in Descendants(c))
                    yield return d;
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }
    }
}
