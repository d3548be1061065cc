/*
 * Declares the Version2 activity contracts. IDetectorInfo carries the name, company, version,
 * detector type and readiness check that both activity kinds share. Each activity takes its
 * project and parameters in one Initialize call before Execute, and an automation run targets one
 * slice, row and column.
 */
using System;
using System.Collections.Generic;

namespace RENDARIO.Applications.GenericInterface.Version2
{
    public enum DetectorType
    {
        PET
    }

    public interface IDetectorInfo
    {
        string Name { get; }

        string Company { get; }

        string Version { get; }

        DetectorType DetectorType { get; }

        IDetectorReadyResult IsDetectorReady();
    }

    public interface IAutomationActivity : IDetectorInfo
    {
        TimeSpan DurationEstimate { get; }

        void Initialize(IProjectInfo projectInfo, Dictionary<string, object> customParameters);

        IAutomationActivityResult Execute(string dataTag, uint slice, uint row, uint column);

        void Pause();

        void Resume();

        void Stop();
    }

    public interface ISetupActivity : IDetectorInfo
    {
        void Initialize(IProjectInfo projectInfo, Dictionary<string, object> customParameters);

        ISetupActivityResult Execute();

        void Stop();
    }
}
