using System;
using System.IO;
using System.Linq;
using System.Reflection;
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

        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, All, null, args.Select(a => a.GetType()).ToArray(), null);
            return m.Invoke(target, args);
        }

        public static string WriteLog(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "hl-" + Guid.NewGuid().ToString("N") + ".log");
            System.IO.File.WriteAllText(path, text);
            return path;
        }
    }
}
