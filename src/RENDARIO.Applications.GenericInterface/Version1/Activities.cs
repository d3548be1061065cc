/*
 * Declares the Version1 activity contracts that plug-ins implement. The host hands over the
 * project through the write-only ProjectInfo and the parameters through CustomParameters, then
 * calls Execute, which returns a result object. Duration is a TimeSpan, and an automation activity
 * exposes its Map itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace RENDARIO.Applications.GenericInterface.Version1
{
    public interface IAutomationActivity
    {
        string Name { get; }

        TimeSpan Duration { get; }

        string Description { get; }

        Dictionary<string, object> CustomParameters { get; set; }

        IProjectInfo ProjectInfo { set; }

        Image Map { get; }

        IAutomationActivityResult Execute(string dataTag, uint sliceCount);

        IDetectorReadyResult IsDetectorReady();

        void Pause();

        void Resume();

        void Stop();
    }

    public interface ISetupActivity
    {
        string Name { get; }

        string Description { get; }

        Dictionary<string, object> CustomParameters { get; set; }

        IProjectInfo ProjectInfo { set; }

        TimeSpan Duration { get; }

        ISetupActivityResult Execute();

        IDetectorReadyResult IsDetectorReady();

        void Stop();
    }
}
