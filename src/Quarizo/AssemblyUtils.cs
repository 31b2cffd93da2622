/*
 * Reads facts about the running program through reflection: its assembly, file name, directory,
 * build configuration and file version. Each public getter starts from GetDefaultAssembly. The
 * attribute helpers read a named property from each matching custom attribute as a string.
 */
using System;
using System.Reflection;

namespace Quarizo
{
    public class AssemblyUtils
    {

        public static Assembly GetDefaultAssembly()
        {
            // The entry assembly can be null when unmanaged code hosts this code, so the calling
            // assembly and then the executing assembly serve as fallbacks.
            Assembly assembly = Assembly.GetEntryAssembly();
            if (assembly == null)
                assembly = Assembly.GetCallingAssembly();
            if (assembly == null)
                assembly = Assembly.GetExecutingAssembly();
            return assembly;
        }

        public static string GetExecutableName()
        {
            Assembly a = GetDefaultAssembly();
            string name = System.IO.Path.GetFileName(a.Location);
            return name;
        }

        public static string GetAssemblyConfiguration()
        {
            Assembly a = GetDefaultAssembly();
            // Returns null when the assembly carries no AssemblyConfigurationAttribute.
            string config = GetAssemblyAttributePropertyValue(a, typeof(AssemblyConfigurationAttribute), "Configuration");
            return config;
		}

        public static Version GetAssemblyFileVersion()
        {
            Assembly a = GetDefaultAssembly();
            string ver = GetAssemblyAttributePropertyValue(a, typeof(AssemblyFileVersionAttribute), "Version");
            Version vers = new Version(ver);
            return vers;
		}

        public static string GetApplicationDir()
        {
            Assembly assembly = GetDefaultAssembly();
            if (assembly == null)
                assembly = Assembly.GetExecutingAssembly();
            
            // Location is the full path of the loaded file; GetDirectoryName strips the file name,
            // so dir/tool.exe gives dir.
            string appDir = System.IO.Path.GetDirectoryName(assembly.Location);
            return appDir;
        }

        public static string[] GetAssemblyAttributePropertyValues(Assembly a, Type attributeType, string propertyName)
        {
            object[] parts = a.GetCustomAttributes(attributeType, true);
            string[] values = new string[parts.Length];
            PropertyInfo info = attributeType.GetProperty(propertyName);
            // An unknown property name yields an empty array even when attributes exist, so
            // callers see the same result as when there are none.
            if (info == null)
                return new string[] {};
            for (int v = 0; v < parts.Length; v++)
            {
                values[v] = Convert.ToString(info.GetValue(parts[v], null));
            }
            return values;
        }

        public static string[] GetAssemblyAttributePropertyValues(Type attributeType, string propertyName)
        {
            Assembly a = GetDefaultAssembly();
            return GetAssemblyAttributePropertyValues(a, attributeType, propertyName);
        }
       
        public static string GetAssemblyAttributePropertyValue(Assembly a, Type attributeType, string propertyName)
        {
            string[] v = GetAssemblyAttributePropertyValues(a, attributeType, propertyName);
            if (v.Length == 0)
                return null;
            // When an attribute type appears more than once, only the first value is used.
            return v[0];       
        }

        public static string GetAssemblyAttributePropertyValue(Type attributeType, string propertyName)
        {
            string[] v = GetAssemblyAttributePropertyValues(attributeType, propertyName);
            if (v.Length == 0)
                return null;
            return v[0];
        }
    }
}
