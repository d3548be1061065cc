/*
 * Abstracts how exported types are obtained from an assembly file path.
 */
using System;

namespace RENDARIO.Applications.GenericInterfaceFactory
{
    public interface ITypeLoader
    {
        Type[] GetTypes(string dllPath);
    }
}
