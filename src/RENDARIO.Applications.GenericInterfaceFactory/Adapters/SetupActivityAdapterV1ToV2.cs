/*
 * Lifts a Version1 setup activity to the Version2 setup interface; a beta activity is first
 * wrapped in SetupActivityAdapterBetaToV1. Initialize stores project info and custom parameters,
 * and Execute pushes both into the wrapped activity before running it, so Initialize must come
 * first. Results and readiness are translated through the shared Conversions class.
 */
using System;
using System.Collections.Generic;

using RENDARIO.Applications.GenericInterface.Version2;
using Version1 = RENDARIO.Applications.GenericInterface.Version1;

namespace RENDARIO.Applications.GenericInterfaceFactory.Adapters
{
    public class SetupActivityAdapterV1ToV2 : ISetupActivity, IGdiAdapter
    {
        private readonly Version1.ISetupActivity legacyActivity;

        public SetupActivityAdapterV1ToV2(Version1.ISetupActivity activity)
        {
            legacyActivity = activity;
        }

        public SetupActivityAdapterV1ToV2(RENDARIO.Applications.GenericInterface.ISetupActivity activity)
        {
            legacyActivity = new SetupActivityAdapterBetaToV1(activity);
        }

        public ISetupActivityResult Execute()
        {
            legacyActivity.ProjectInfo = Conversions.Convert(projectInfo);
            legacyActivity.CustomParameters = customParameters;
            // Passes along the dictionary the wrapped activity holds after its run, which may
            // differ from the one supplied; this adapter does not keep it for the next call.
            return Conversions.Convert(legacyActivity.Execute(), legacyActivity.CustomParameters);
        }

        public void Initialize(IProjectInfo projectInfo, Dictionary<string, object> customParameters)
        {
            this.projectInfo = projectInfo;
            this.customParameters = customParameters;
        }

        public void Stop()
        {
            legacyActivity.Stop();
        }

        public string Company
        {
            get { return "Unknown"; }
        }

        public DetectorType DetectorType
        {
            get { return DetectorType.PET; }
        }

        public IDetectorReadyResult IsDetectorReady()
        {
            return Conversions.Convert(legacyActivity.IsDetectorReady());
        }
        
        public string Name
        {
            get { return legacyActivity.Name; }
        }

        public string Version
        {
            get { return "Unknown"; }
        }

        private IProjectInfo projectInfo;
        private Dictionary<string, object> customParameters;


        object IGdiAdapter.LegacyObject
        {
            get { return legacyActivity; }
        }
    }
}
