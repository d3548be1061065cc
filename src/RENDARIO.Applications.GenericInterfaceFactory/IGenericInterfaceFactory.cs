using RENDARIO.Applications.GenericInterface.Version2;

namespace RENDARIO.Applications.GenericInterfaceFactory
{
    /// <summary>
    /// Both methods return current-version interfaces. Assemblies built against older interfaces
    /// are wrapped in adapters.
    /// </summary>
    public interface IGenericInterfaceFactory
    {
        /// <summary>
        /// Creates an <see cref="IAutomationActivity"/> from the supplied dllPath.
        /// </summary>
        /// <param name="dllPath">The dll path.</param>
        /// <returns></returns>
        IAutomationActivity CreateAutomationActivity(string dllPath);

        /// <summary>
        /// Creates an <see cref="ISetupActivity"/> from the supplied dllPath.
        /// </summary>
        /// <param name="dllPath">The dll path.</param>
        /// <returns></returns>
        ISetupActivity CreateSetupActivity(string dllPath);
    }
}
