using System.Collections.Generic;
using System.Drawing;

namespace RENDARIO.Applications.GenericInterface
{
    /// <summary>
    /// How a beta automation activity ended; Continue is the normal end.
    /// </summary>
    public enum AutomationResult
    {
        Continue,
        Pause,
        Stop
    }

    public interface IAutomationActivity
    {
        string Name { get; }

        /// <summary>
        /// The duration in seconds.
        /// </summary>
        double Duration { get; }

        string Description { get; }

        Dictionary<string, object> CustomParameters { get; set; }

        Image Map { get; }

        /// <summary>
        /// Through the adapters, Continue becomes Success, Pause and Stop become Abort, and an
        /// exception thrown here becomes a Fault that carries it.
        /// </summary>
        AutomationResult Execute(string dataTag);

        void Pause();

        void Resume();

        void Stop();
    }

    public interface ISetupActivity
    {
        string Name { get; }

        string Description { get; }

        Dictionary<string, object> CustomParameters { get; set; }

        void Execute();

        void Stop();
    }
}
