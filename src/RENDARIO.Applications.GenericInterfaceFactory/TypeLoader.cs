/*
 * Loads the assembly at the given path with Assembly.LoadFrom and returns only its publicly
 * visible exported types.
 */
using System;
using System.Reflection;

namespace RENDARIO.Applications.GenericInterfaceFactory
{
    [Serializable]
    public class TypeLoader : ITypeLoader
    {
        #region Implementation of ITypeLoader

        public Type[] GetTypes(string dllPath)
        {
            Assembly assembly = Assembly.LoadFrom(dllPath);
            return assembly.GetExportedTypes();
        }

        #endregion
    }
}
