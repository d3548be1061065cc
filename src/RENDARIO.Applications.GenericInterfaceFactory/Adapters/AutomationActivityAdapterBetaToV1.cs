/*
 * Makes an activity written against the beta interface usable where a Version1 automation activity
 * is expected. Name, description, map, custom parameters and the Pause, Resume and Stop calls pass
 * straight through to the wrapped object. Execute is the one member that translates behaviour: it
 * maps the beta outcome onto a Version1 result and turns any exception into a Fault result instead
 * of letting it escape. Project info is accepted and dropped. Readiness is always reported through
 * a fresh default result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace RENDARIO.Applications.GenericInterfaceFactory.Adapters
{
    internal class AutomationActivityAdapterBetaToV1 : Applications.GenericInterface.Version1.IAutomationActivity, IGdiAdapter
    {
        public AutomationActivityAdapterBetaToV1(RENDARIO.Applications.GenericInterface.IAutomationActivity autoActivity)
        {
            legacyActivity = autoActivity;
        }

        public string Name
        {
            get { return legacyActivity.Name; }
        }

        public TimeSpan Duration
        {
            // The beta value is read as seconds, so 90 becomes a span of one minute thirty.
            get { return TimeSpan.FromSeconds(legacyActivity.Duration); }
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
                legacyActivity.CustomParameters=value;
            }
        }

        public Applications.GenericInterface.Version1.IProjectInfo ProjectInfo
        {
            set
            {
                // not supported in beta version
            }
        }

        public Image Map
        {
            get { return legacyActivity.Map; }
        }

        public Applications.GenericInterface.Version1.IAutomationActivityResult Execute(string dataTag, uint sliceCount)
        {
            Applications.GenericInterface.Version1.IAutomationActivityResult result;
            try
            {
                GenericInterface.AutomationResult actResult = legacyActivity.Execute(dataTag);
                // Both Pause and Stop from the beta run become Abort, with a message naming which
                // one occurred; every other outcome falls to the default branch.
                switch (actResult)
                {
                    case GenericInterface.AutomationResult.Pause:
                        result = new Applications.GenericInterface.Version1.AutomationActivityResult(Applications.GenericInterface.Version1.ActivityResult.Abort, "Legacy activity reported PAUSE.");
                        break;

                    case GenericInterface.AutomationResult.Stop:
                        result = new Applications.GenericInterface.Version1.AutomationActivityResult(Applications.GenericInterface.Version1.ActivityResult.Abort, "Legacy activity reported STOP.");
                        break;

                    default:
                        // Map is read after the beta Execute returns, so the result carries
                        // whatever image the wrapped activity holds once the run is over.
                        result = new Applications.GenericInterface.Version1.AutomationActivityResult(legacyActivity.Map, string.Empty, null);
                        break;
                }
            }
            catch (Exception e)
            {
                // Logged here because the Fault result below is all the caller receives; the
                // exception object is kept in that result for inspection.
                Rendario.Logging.Log.WriteException("3rd Party Automation activity Execute() threw an exception.",
                    "InternalError", "AutomationActivityAdapterBeta", e);
                result = new Applications.GenericInterface.Version1.AutomationActivityResult(
                             Applications.GenericInterface.Version1.ActivityResult.Fault, string.Format("Legacy activity threw an exception: {0}",e.Message),e);
            }
            return result;
        }

        public Applications.GenericInterface.Version1.IDetectorReadyResult IsDetectorReady()
        {
            // Built without asking the wrapped activity anything, so this adapter never reports a
            // detector as not ready or faulted.
            return new Applications.GenericInterface.Version1.DetectorReadyResult();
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

        #region private stuff
        private readonly RENDARIO.Applications.GenericInterface.IAutomationActivity legacyActivity;

        #endregion

        #region IGdiAdapter Members

        /// <summary>
        /// Explicit, so it is reachable only through IGdiAdapter; IDetectorInfoExtensions uses it
        /// to unwrap this adapter and report the beta version.
        /// </summary>
        object IGdiAdapter.LegacyObject
        {
            get { return legacyActivity; }
        }

        #endregion
    }
}
