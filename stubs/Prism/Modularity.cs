// Stand-in for Prism's modularity (Prism.Modularity), written from the callers in this repository:
// DirectoryModuleCatalog finds the IModule classes in the DLLs of a folder.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Prism.Ioc;

namespace Prism.Modularity
{
    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);

        void OnInitialized(IContainerProvider containerProvider);
    }

    public interface IModuleCatalog
    {
        IEnumerable<Type> Modules { get; }

        void Initialize();
    }

    public class ModuleCatalog : IModuleCatalog
    {
        protected readonly List<Type> modules = new List<Type>();

        public IEnumerable<Type> Modules => modules;

        public virtual void Initialize()
        {
        }
    }

    public class DirectoryModuleCatalog : ModuleCatalog
    {
        public string ModulePath { get; set; }

        public override void Initialize()
        {
            modules.Clear();
            foreach (var file in Directory.GetFiles(ModulePath, "*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetExportedTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                catch (Exception e) when (e is BadImageFormatException || e is FileLoadException || e is FileNotFoundException || e is TypeLoadException)
                {
                    Trace.TraceWarning($"module folder: {file} skipped: {e.Message}");
                    continue;
                }
                modules.AddRange(types.Where(t => typeof(IModule).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && !modules.Contains(t)));
            }
        }
    }
}
