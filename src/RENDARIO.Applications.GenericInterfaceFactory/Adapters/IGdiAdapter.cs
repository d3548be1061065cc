/*
 * Lets version detection reach the older-interface object that an adapter wraps.
 */
namespace RENDARIO.Applications.GenericInterfaceFactory.Adapters
{
    public interface IGdiAdapter
    {
        object LegacyObject { get; }
    }

}
