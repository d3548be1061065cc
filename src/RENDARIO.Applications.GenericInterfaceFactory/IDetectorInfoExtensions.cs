/*
 * Reports which interface generation an activity was written against, looking through any adapters
 * to the innermost wrapped object.
 */
using System;

using RENDARIO.Applications.GenericInterface.Version2;
using RENDARIO.Applications.GenericInterfaceFactory.Adapters;

namespace RENDARIO.Applications.GenericInterfaceFactory
{
    public static class IDetectorInfoExtensions
    {
        public static Version GdiVersion(this IDetectorInfo gdi)
        {
            return DetermineVersion(gdi);
        }

        private static Version DetermineVersion(Object gdi)
        {
            Version retval;

            // Adapters are checked first and unwrapped recursively, so a Version2 adapter around a
            // beta activity reports 0.0 rather than its own interface's version.
            if (gdi is IGdiAdapter)
            {
                retval = DetermineVersion(((IGdiAdapter)gdi).LegacyObject);
            }
            else if (gdi is IDetectorInfo)
            {
                retval = new Version(2, 0);
            } 
            else if ( gdi is RENDARIO.Applications.GenericInterface.Version1.ISetupActivity || gdi is RENDARIO.Applications.GenericInterface.Version1.IAutomationActivity)
            {
                retval = new Version(1,0);
            }
            else if (gdi is RENDARIO.Applications.GenericInterface.ISetupActivity || gdi is RENDARIO.Applications.GenericInterface.IAutomationActivity)
            {
                retval = new Version(0,0);
            }
            else
            {
                // An object that is neither an adapter nor one of the known interfaces is rejected
                // rather than guessed.
                throw new ArgumentException("Object does not implement any known GDI version.");
            }

            return retval;
        }
    }
}
