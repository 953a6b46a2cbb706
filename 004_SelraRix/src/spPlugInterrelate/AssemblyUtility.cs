using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace spPlugInterrelate
{
    /// <summary>
    /// 程序集辅助: loads the plug-in assemblies of a folder and makes one instance of each class in
    /// them that implements a named interface.
    /// </summary>
    public static class AssemblyUtility
    {
        /// <summary>
        /// Loads every file of the folder that matches the pattern; a missing folder gives an empty
        /// list, and a file that is not an assembly is logged and skipped.
        /// </summary>
        public static IList<Assembly> GetAssemblyList(string directory, string searchPattern)
        {
            IList<Assembly> assemblyList = new List<Assembly>();
            if (!Directory.Exists(directory))
            {
                return assemblyList;
            }
            foreach (string file in Directory.GetFiles(directory, searchPattern))
            {
                try
                {
                    assemblyList.Add(Assembly.LoadFrom(file));
                }
                catch (BadImageFormatException ex)
                {
                    LogUtility.Logger.Error(string.Format("插件加载失败:{0}, {1}", file, ex.Message));
                }
            }
            return assemblyList;
        }

        /// <summary>
        /// One instance (made with the public parameterless constructor) of each concrete class in
        /// the assembly that implements the interface named interfaceName.
        /// </summary>
        public static IList<T> GetInstanceByInterface<T>(Assembly assembly, string interfaceName) where T : class
        {
            IList<T> instanceList = new List<T>();
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsClass && !type.IsAbstract && type.GetInterface(interfaceName) != null)
                {
                    T instance = Activator.CreateInstance(type) as T;
                    if (instance != null)
                    {
                        instanceList.Add(instance);
                    }
                }
            }
            return instanceList;
        }
    }
}
