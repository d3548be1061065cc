/*
 * Lifts a Version1 automation activity to the Version2 interface and supplies the static
 * conversions that both Version2 adapters use. A beta activity is first wrapped in
 * AutomationActivityAdapterBetaToV1, so one class serves both older generations. Initialize must
 * be called before Execute: it stores the project info and custom parameters that Execute pushes
 * into the wrapped activity. Execute then stores back whatever parameters the run left, so the
 * next run sees them. Conversions translates results, readiness states and project info, and
 * writes a successful run's map to a temporary TIFF file.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;

using RENDARIO.Applications.GenericInterface.Version2;
using Version1 = RENDARIO.Applications.GenericInterface.Version1;
using Version2 = RENDARIO.Applications.GenericInterface.Version2;

namespace RENDARIO.Applications.GenericInterfaceFactory.Adapters
{
    internal class AutomationActivityAdapterV1ToV2 : IAutomationActivity, IGdiAdapter
    {
        public AutomationActivityAdapterV1ToV2(Version1.IAutomationActivity autoActivity)
        {
            legacyActivity = autoActivity;
        }

        /// <summary>
        /// Chains through the beta-to-Version1 adapter, so LegacyObject here returns that adapter
        /// and version detection has to unwrap twice.
        /// </summary>
        public AutomationActivityAdapterV1ToV2(RENDARIO.Applications.GenericInterface.IAutomationActivity autoActivity)
        {
            legacyActivity = new AutomationActivityAdapterBetaToV1(autoActivity);
        }

        public TimeSpan DurationEstimate
        {
            get { return legacyActivity.Duration; }
        }

        public IAutomationActivityResult Execute(string dataTag, uint slice, uint row, uint column)
        {
            // Dereferences projectInfo inside Conversions, so calling Execute before Initialize
            // fails here with a null reference.
            legacyActivity.ProjectInfo = Conversions.Convert(projectInfo);
            legacyActivity.CustomParameters = customParameters;
            // Folds the grid position into the single count the Version1 call takes; slice 3, row
            // 1, column 2 gives 3 × 2 × 3 = 18.
            uint sliceCount = slice * (row+1) * (column+1);
            Version1.IAutomationActivityResult retval = legacyActivity.Execute(dataTag, sliceCount);
            // Read back because the wrapped activity may replace its dictionary during the run;
            // the next Execute passes this dictionary in again.
            customParameters = legacyActivity.CustomParameters;
            return Conversions.Convert(retval, legacyActivity.CustomParameters);
        }

        public void Initialize(IProjectInfo projectInfo, Dictionary<string, object> customParameters)
        {
            this.projectInfo = projectInfo;
            this.customParameters = customParameters;
        }

        public void Pause()
        {
            legacyActivity.Pause();
        }

        public void Resume()
        {
            legacyActivity.Resume();
        }

        public void Stop()
        {
            legacyActivity.Stop();
        }

        /// <summary>
        /// Company, DetectorType and Version are constants, the same for every wrapped activity.
        /// </summary>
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
        private readonly Version1.IAutomationActivity legacyActivity;


        object IGdiAdapter.LegacyObject
        {
            get { return legacyActivity; }
        }
    }

    /// <summary>
    /// Shared by both Version2 adapters; each overload maps one Version1 type onto its Version2
    /// counterpart field by field.
    /// </summary>
    public static class Conversions
    {
        public static Version1.IProjectInfo Convert(Version2.IProjectInfo info)
        {
            return new Version1.ProjectInfo(info.ProjectId, info.ProjectName, info.SliceThicknessMeters, info.NumberOfSlices);
        }

        public static IDetectorReadyResult Convert(Version1.IDetectorReadyResult result)
        {
            return new Version2.DetectorReadyResult(Convert(result.DetectorReadyState), result.MessageString, result.Exception);
        }

        /// <summary>
        /// Starts at Ready, so only Fault and NotReady are mapped by name, and any other Version1
        /// state is reported as Ready.
        /// </summary>
        public static Version2.DetectorReadyState Convert(Version1.DetectorReadyState state)
        {
            Version2.DetectorReadyState retval = Version2.DetectorReadyState.Ready;

            switch (state)
            {
                case Version1.DetectorReadyState.Fault:
                    retval = Version2.DetectorReadyState.Fault;
                    break;
                case Version1.DetectorReadyState.NotReady:
                    retval = Version2.DetectorReadyState.NotReady;
                    break;
            }
            return retval;
        }

        public static Version2.IAutomationActivityResult Convert(Version1.IAutomationActivityResult result, Dictionary<string, object> customParameters)
        {
            var retval = new Version2.AutomationActivityResult(Convert(result.Result), customParameters, result.MessageString, result.Exception);
            // Only a successful result gets an image; Fault and Abort results leave
            // ImageDescriptor unset and never touch Map.
            if (retval.Result == Version2.ActivityResult.Success)
            {
                // GetTempFileName creates an empty file with a unique name, which Save then
                // overwrites with the TIFF; nothing here deletes that file.
                string tiffPath = Path.GetTempFileName();
                result.Map.Save(tiffPath, ImageFormat.Tiff);
                retval.ImageDescriptor = new Version2.ImageDescriptor() { ImageTitle = result.MapTitle, Legend = result.Legend, Filename = tiffPath };
            }

            return retval;
        }

        
        public static Version2.ISetupActivityResult Convert(Version1.ISetupActivityResult result, Dictionary<string, object> customParameters)
        {
            return new Version2.SetupActivityResult(Convert(result.Result), customParameters, result.MessageString, result.Exception);
        }

        public static Version2.ActivityResult Convert(Version1.ActivityResult result)
        {
            // Same default pattern as the state mapping: Fault and Abort map across, and every
            // other value becomes Success.
            Version2.ActivityResult retval = Version2.ActivityResult.Success;

            switch (result)
            {
                case Version1.ActivityResult.Fault:
                    retval = Version2.ActivityResult.Fault;
                    break;
                case Version1.ActivityResult.Abort:
                    retval = Version2.ActivityResult.Abort;
                    break;
            }

            return retval;
        }
    }
   
}
