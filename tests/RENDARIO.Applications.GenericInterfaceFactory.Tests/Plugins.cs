/*
 * Provides one plug-in class per contract generation, each implementing both the automation and
 * the setup interface of that generation. Version2Plugin returns nulls and does nothing, since the
 * tests check only its type and GDI version. Version1Plugin and BetaPlugin act only through their
 * CustomParameters dictionary: the first writes into it what it received and each call it got, and
 * the second reads "outcome" from it to choose a result or an exception. Both therefore need
 * CustomParameters set before Execute or the control calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using RENDARIO.Applications.GenericInterface;
using Version1 = RENDARIO.Applications.GenericInterface.Version1;
using Version2 = RENDARIO.Applications.GenericInterface.Version2;

namespace RENDARIO.Applications.GenericInterfaceFactory.Tests
{
    /// <summary>
    /// A Version2 plug-in with both activities; the factory hands it back as it is.
    /// </summary>
    public class Version2Plugin : Version2.IAutomationActivity, Version2.ISetupActivity
    {
        public string Name { get { return "Version2 plug-in"; } }

        public string Company { get { return "Test"; } }

        public string Version { get { return "2"; } }

        public Version2.DetectorType DetectorType { get { return Version2.DetectorType.PET; } }

        public TimeSpan DurationEstimate { get { return TimeSpan.Zero; } }

        public Version2.IDetectorReadyResult IsDetectorReady() { return null; }

        public void Initialize(Version2.IProjectInfo projectInfo, Dictionary<string, object> customParameters) { }

        public Version2.IAutomationActivityResult Execute(string dataTag, uint slice, uint row, uint column) { return null; }

        public Version2.ISetupActivityResult Execute() { return null; }

        public void Pause() { }

        public void Resume() { }

        public void Stop() { }
    }

    /// <summary>
    /// A Version1 plug-in with both activities; it writes what it was handed, and the calls
    /// that reached it, into its custom parameters.
    /// </summary>
    public class Version1Plugin : Version1.IAutomationActivity, Version1.ISetupActivity
    {
        /// <summary>
        /// Filled through the write-only ProjectInfo setter and read back only in the Execute
        /// methods.
        /// </summary>
        private Version1.IProjectInfo project;

        public string Name { get { return "Version1 plug-in"; } }

        public string Description { get { return string.Empty; } }

        public Dictionary<string, object> CustomParameters { get; set; }

        public Version1.IProjectInfo ProjectInfo { set { project = value; } }

        public TimeSpan Duration { get { return TimeSpan.FromMinutes(3); } }

        /// <summary>
        /// Builds a new 4 by 3 bitmap on each read; the tests expect a TIFF of this size.
        /// </summary>
        public Image Map { get { return new Bitmap(4, 3); } }

        public Version1.IAutomationActivityResult Execute(string dataTag, uint sliceCount)
        {
            // Writes into the dictionary the host handed over, so a null CustomParameters throws
            // here; the keys are the ones the tests read back.
            CustomParameters["project"] = project;
            CustomParameters["dataTag"] = dataTag;
            CustomParameters["sliceCount"] = sliceCount;
            return new Version1.AutomationActivityResult(Map, "title", "legend");
        }

        public Version1.ISetupActivityResult Execute()
        {
            CustomParameters["project"] = project;
            return new Version1.SetupActivityResult();
        }

        public Version1.IDetectorReadyResult IsDetectorReady()
        {
            // Reports NotReady with a message instead of the Ready that an unset result would
            // give.
            return new Version1.DetectorReadyResult { DetectorReadyState = Version1.DetectorReadyState.NotReady, MessageString = "cooling" };
        }

        /// <summary>
        /// Each control call leaves a true flag under its own name, showing that it arrived.
        /// </summary>
        public void Pause() { CustomParameters["Pause"] = true; }

        public void Resume() { CustomParameters["Resume"] = true; }

        public void Stop() { CustomParameters["Stop"] = true; }
    }

    /// <summary>
    /// A beta plug-in with both activities; the custom parameter "outcome" says what Execute
    /// returns, or the exception that it throws.
    /// </summary>
    public class BetaPlugin : IAutomationActivity, ISetupActivity
    {
        public string Name { get { return "Beta plug-in"; } }

        /// <summary>
        /// The beta contract gives seconds as a plain number; the tests expect 90 seconds after
        /// conversion.
        /// </summary>
        public double Duration { get { return 90; } }

        public string Description { get { return string.Empty; } }

        public Dictionary<string, object> CustomParameters { get; set; }

        /// <summary>
        /// Builds a new 5 by 2 bitmap on each read.
        /// </summary>
        public Image Map { get { return new Bitmap(5, 2); } }

        public AutomationResult Execute(string dataTag)
        {
            // Runs the setup Execute first, so an Exception under "outcome" is thrown before the
            // unboxing cast. A stored AutomationResult is returned as it is and a missing key
            // gives Continue, while any other value makes the cast throw.
            Execute();
            object outcome;
            return CustomParameters.TryGetValue("outcome", out outcome) ? (AutomationResult)outcome : AutomationResult.Continue;
        }

        public void Execute()
        {
            object outcome;
            // Only an Exception is thrown; any other outcome, or none, lets setup finish normally.
            if (CustomParameters.TryGetValue("outcome", out outcome) && outcome is Exception)
                throw (Exception)outcome;
        }

        public void Pause() { }

        public void Resume() { }

        public void Stop() { }
    }
}
