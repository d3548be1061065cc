using System;
using System.Collections.Generic;

using Rendario.Logging;

using RENDARIO.Applications.GenericInterfaceFactory.Adapters;
using RENDARIO.Applications.GenericInterface.Version2;

namespace RENDARIO.Applications.GenericInterfaceFactory
{
    [Serializable]
    public class GenericInterfaceFactory : IGenericInterfaceFactory
    {
        private readonly ITypeLoader typeLoader;

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericInterfaceFactory"/> class.
        /// </summary>
        public GenericInterfaceFactory()
            : this(new TypeLoader())
        {

        }

        /// <summary>
        /// Maps each older interface to the adapter type that presents it as the current version.
        /// The Version1 and beta keys share one adapter type. When the adapter is created, the
        /// constructor overload matching the found object's runtime type is chosen.
        /// </summary>
        private readonly Dictionary<Type, Type> setupActivityAdapterList = new Dictionary<Type, Type>();
        private readonly Dictionary<Type, Type> automationActivityAdapterList = new Dictionary<Type, Type>();

        /// <summary>
        /// Initializes a new instance of the <see cref="GenericInterfaceFactory"/> class.
        /// </summary>
        /// <param name="loader">The loader.</param>
        public GenericInterfaceFactory(ITypeLoader loader)
        {
            this.typeLoader = loader;
            setupActivityAdapterList.Add(typeof (GenericInterface.Version1.ISetupActivity),
                                         typeof (SetupActivityAdapterV1ToV2));

            setupActivityAdapterList.Add(typeof (GenericInterface.ISetupActivity),
                                         typeof (SetupActivityAdapterV1ToV2));
            
            automationActivityAdapterList.Add(typeof (GenericInterface.Version1.IAutomationActivity),
                                              typeof (AutomationActivityAdapterV1ToV2));
     
            automationActivityAdapterList.Add(typeof (GenericInterface.IAutomationActivity),
                                              typeof (AutomationActivityAdapterV1ToV2));
        }

        # region IGenericInterfaceFactory Members

        /// <summary>
        /// Creates the <see cref="IAutomationActivity"/> from the
        /// specified dll path.
        /// </summary>
        /// <param name="dllPath">The DLL path.</param>
        /// <returns></returns>
        public IAutomationActivity CreateAutomationActivity(string dllPath)
        {
            return CreateType(dllPath, typeof (IAutomationActivity), automationActivityAdapterList) as IAutomationActivity;
        }
        
        /// <summary>
        /// Creates the <see cref="ISetupActivity"/> from the
        /// specified dll path.
        /// </summary>
        /// <param name="dllPath">The DLL path.</param>
        /// <returns></returns>
        public ISetupActivity CreateSetupActivity(string dllPath)
        {
            return CreateType(dllPath, typeof (ISetupActivity), setupActivityAdapterList) as ISetupActivity;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Creates an object from the given list of types.
        /// </summary>
        /// <param name="dllPath">Path to the assembly (.dll) containing the exported types.</param>
        /// <param name="desiredInterface">The desired interface that we want.</param>
        /// <param name="legacyAdapters">The legacy adapters.</param>
        /// <returns></returns>
        private object CreateType(string dllPath, Type desiredInterface, Dictionary<Type,Type> legacyAdapters)
        {
            var types = typeLoader.GetTypes(dllPath);

            // look for the real interface
            object retval = FindInterface(types, desiredInterface);
            
            // look for a legacy adapter if necessary.
            if (retval == null)
            {
                // This loop runs only when no exported type implements the current interface. The
                // first legacy interface found wins and the loop stops, so only one instance is
                // created.
                foreach (var legacyInterface in legacyAdapters.Keys)
                {
                    var legacy =  FindInterface(types, legacyInterface);
                    if(legacy != null)
                    {
                        var adapter = legacyAdapters[legacyInterface];
                        retval = Activator.CreateInstance(adapter, new object[] {legacy});
                        break;
                    }
                }
            }

            if(retval == null)
                throw new NotSupportedException(string.Format("The assembly [{0}] does not support the requested type [{1}]", dllPath, desiredInterface.FullName));
            
            return retval;
        }

        /// <summary>
        /// Returns a new instance of the first exported type that lists the interface among its
        /// interfaces, or null if none does. Types are compared by identity, so the plugin must use
        /// the same loaded interface type as this code. The matching type needs a public
        /// parameterless constructor, otherwise Activator throws.
        /// </summary>
        private static object FindInterface( IEnumerable<Type> types, Type desiredInterface)
        {
            foreach (var type in types)
            {
                foreach (var iface in type.GetInterfaces())
                {
                    if (iface.Equals(desiredInterface))
                    {
                        object instance = Activator.CreateInstance(type);
                        Log.Write( string.Format("Gdi Instance created; Interface: [{0}], Type: [{1}]", desiredInterface.FullName, type.FullName), "Notification", "GenericInterfaceFactory");
                        return instance;
                    }
                }
            }
            return null;
        }

        #endregion
    }
}
