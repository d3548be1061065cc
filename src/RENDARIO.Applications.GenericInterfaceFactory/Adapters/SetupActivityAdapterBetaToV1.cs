/*
 * Presents a beta setup activity through the Version1 setup interface, forwarding name,
 * description, custom parameters and Stop to the wrapped object. Execute runs the beta activity.
 * It reports a default result when that call returns, or a logged Fault result carrying the
 * exception when it throws. Project info is ignored, duration is zero, and readiness always comes
 * back as a fresh default result.
 */
using System;
using System.Collections.Generic;
using RENDARIO.Applications.GenericInterface;
using Rendario.Logging;

namespace RENDARIO.Applications.GenericInterfaceFactory.Adapters
{
    internal class SetupActivityAdapterBetaToV1 : GenericInterface.Version1.ISetupActivity, IGdiAdapter
    {
        private readonly ISetupActivity legacyActivity;

        public SetupActivityAdapterBetaToV1(ISetupActivity setupActivity)
        {
            legacyActivity = setupActivity;
        }

        public string Name
        {
            get { return legacyActivity.Name; }
        }

        public string Description
        {
            get { return legacyActivity.Description; }
        }

        public Dictionary<string, object> CustomParameters
        {
            get
            {
                return legacyActivity.CustomParameters;
            }
            set
            {
                legacyActivity.CustomParameters = value;
            }
        }

        public GenericInterface.Version1.IProjectInfo ProjectInfo
        {
            // not supported in beta version
            set { }
        }

        public TimeSpan Duration
        {
            // Zero for every wrapped activity, since nothing is asked of the beta object.
            get { return TimeSpan.Zero; }
        }

        public GenericInterface.Version1.ISetupActivityResult Execute()
        {
            try
            {
                legacyActivity.Execute();
                // Reached only when the beta call returned normally; nothing about its outcome is
                // inspected.
                return new GenericInterface.Version1.SetupActivityResult();
            } catch(Exception e)
            {
                // The exception is logged and then folded into a Fault result, so callers never
                // see it thrown.
                Log.WriteException("3rd Party Setup activity Execute() threw an exception.",
                    "InternalError", "SetupActivityAdapterBeta", e);

                return new GenericInterface.Version1.SetupActivityResult(GenericInterface.Version1.ActivityResult.Fault,
                                                                         string.Format("Legacy activity threw an exception: {0}", e.Message), e);
            }
        }

        public GenericInterface.Version1.IDetectorReadyResult IsDetectorReady()
        {
            return new GenericInterface.Version1.DetectorReadyResult();
        }

        public void Stop()
        {
            legacyActivity.Stop();
        }

        #region IGdiAdapter Members

        /// <summary>
        /// Hands IDetectorInfoExtensions the beta object, so a chain of adapters reports version
        /// 0.0.
        /// </summary>
        object IGdiAdapter.LegacyObject
        {
            get { return legacyActivity; }
        }

        #endregion
    }

}
