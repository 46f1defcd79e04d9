/*
 * Finds every DLL in a pack's directory tree and loads it from bytes. For each concrete type
 * assignable to a registered handler type, it creates an instance and passes it with the pack to
 * that handler. While the loader exists it hooks AppDomain assembly resolution: Assembly-CSharp is
 * redirected to the assembly that defines Voxel, and other names are looked for beside the DLL
 * loaded last. Dispose, usually through using, removes the hook, and a failure inside one DLL
 * becomes an AssetLoadException for that file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

using QuateRel.AssetLoading;
using QuateRel.AssetManagement;

namespace QuateRel.Modding
{
    public class ModLoader : IDisposable
    {
        /// <summary>
        /// Path of the DLL loaded most recently. Dependency lookup searches its directory, and the
        /// value is kept after loading ends.
        /// </summary>
        private string _assemblyFilename;

        /// <summary>
        /// Maps a mod base type to its Action&lt;TMod, Pack&gt; stored as object; adding the same
        /// type twice throws from Dictionary.Add.
        /// </summary>
        private readonly Dictionary<Type, object> _handlers = new Dictionary<Type, object>();
        private readonly Logger _logger = new Logger(nameof(ModLoader));

        public ModLoader()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        public void AddHandler<TMod>(Action<TMod, Pack> handler) => _handlers.Add(typeof(TMod), handler);

        public void Dispose()
        {
            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
        }

        public void Load(Pack pack)
        {
            foreach (var dll in pack.Directory.GetFiles("*.dll", SearchOption.AllDirectories))
            {
                try
                {
                    _logger.Log("Checking " + dll.FullName + " for mods…");

                    var assembly = LoadAssembly(dll.FullName);

                    foreach (var type in assembly.GetTypes())
                    {
                        if (type.IsAbstract)
                            continue;

                        foreach (var handler in _handlers)
                        {
                            // A type assignable to several handler types gets a separate instance
                            // for each matching handler.
                            if (handler.Key.IsAssignableFrom(type))
                            {
                                // Activator needs a public parameterless constructor; without one
                                // it throws and the whole DLL fails.
                                var mod_ = Activator.CreateInstance(type);

                                var handler_ = handler.Value;

                                // The handler is stored as object, so Invoke is found and called
                                // through reflection. An exception thrown inside the handler
                                // arrives wrapped in a TargetInvocationException.
                                handler_
                                    .GetType()
                                    .GetMethod(nameof(Action.Invoke))
                                    .Invoke(handler_, new object[] { mod_, pack });
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogException(ex);

                    // Throwing ends the loop, so the DLLs after the failing one in this pack are
                    // not scanned.
                    throw new AssetLoadException(AssetInfo.Create(pack, dll), ex);
                }
            }
        }

        /// <summary>
        /// Returns the bytes of a .pdb with the same name beside the DLL, or null when none exists,
        /// so the assembly can load without symbols.
        /// </summary>
        private static byte[] GetRawSymbolStore(string path)
        {
            var pdb = Path.ChangeExtension(path, "pdb");

            return File.Exists(pdb) ? File.ReadAllBytes(pdb) : null;
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Any request for Assembly-CSharp is answered with the assembly that defines Voxel,
            // and a warning is logged.
            if (new AssemblyName(args.Name).Name == "Assembly-CSharp")
            {
                var newAssembly = typeof(Voxel).Assembly;

                var newAssemblyName = newAssembly.GetName().Name;

                var log = $"'Assembly-CSharp.dll' is now '{newAssemblyName}.dll'. Please recompile your mods!";

                _logger.LogWarning(log);

                return newAssembly;
            }

            _logger.Log("Resolving " + args.Name + "…");

            // Before any DLL has been loaded, there is no directory to search.
            if (_assemblyFilename == null)
                return null;

            // For example, resolving a reference named Lib while loading Packs/X/Main.dll tries
            // Packs/X/Lib.dll.
            var path = Path.Combine(Path.GetDirectoryName(_assemblyFilename), new AssemblyName(args.Name).Name + ".dll");

            return File.Exists(path) ? Assembly.Load(File.ReadAllBytes(path)) : null;
        }

        private Assembly LoadAssembly(string path)
        {
            // Recorded before loading, because resolution of this DLL's references reads it during
            // Assembly.Load and GetTypes.
            _assemblyFilename = path;
            var rawAssembly = File.ReadAllBytes(path);
            var rawSymbolStore = GetRawSymbolStore(path);

            return Assembly.Load(rawAssembly, rawSymbolStore);
        }
    }
}
