/*
 * Checks GenericInterfaceFactory end to end. A Version2 plug-in must come back unchanged, while
 * Version1 and beta plug-ins must come back as Version2 activities whose calls, results,
 * durations, readiness and images are compared with the plug-ins in Plugins.cs. SingleTypeLoader
 * feeds the factory one chosen type through ITypeLoader, so no DLL is read except in the tests
 * that pass a real assembly path. Each test builds its own factory and activity and calls
 * Initialize before Execute. The theories pin the beta and Version1 result and ready-state
 * mappings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

using RENDARIO.Applications.GenericInterface.Version2;
using RENDARIO.Applications.GenericInterfaceFactory.Adapters;
using Xunit;
using Beta = RENDARIO.Applications.GenericInterface;
using Version1 = RENDARIO.Applications.GenericInterface.Version1;

namespace RENDARIO.Applications.GenericInterfaceFactory.Tests
{
    public class GenericInterfaceFactoryTests
    {
        /// <summary>
        /// The host's part: the project that an activity runs for.
        /// </summary>
        private class Project : IProjectInfo
        {
            /// <summary>
            /// The tests compare these exact values with what the plug-in recorded: project 7,
            /// "Phantom", 40 slices of 2 mm.
            /// </summary>
            public int ProjectId { get { return 7; } }

            public string ProjectName { get { return "Phantom"; } }

            public double SliceThicknessMeters { get { return 0.002; } }

            public uint NumberOfSlices { get { return 40; } }
        }

        /// <summary>
        /// Hands the factory one plug-in type, as if a DLL held only that one.
        /// </summary>
        private class SingleTypeLoader : ITypeLoader
        {
            private readonly Type type;

            public SingleTypeLoader(Type type)
            {
                this.type = type;
            }

            /// <summary>
            /// Ignores the path, so any string such as "plugin.dll" works, and returns the same
            /// single type on every call.
            /// </summary>
            public Type[] GetTypes(string dllPath)
            {
                return new[] { type };
            }
        }

        /// <summary>
        /// Builds a factory whose loader offers only T, whatever DLL path is passed.
        /// </summary>
        private static GenericInterfaceFactory FactoryFor<T>()
        {
            return new GenericInterfaceFactory(new SingleTypeLoader(typeof(T)));
        }

        /// <summary>
        /// Loads the file named by the descriptor and requires a TIFF of the given size; the using
        /// block releases the file after the checks.
        /// </summary>
        private static void AssertTiff(IImageDescriptor descriptor, int width, int height)
        {
            using (var image = Image.FromFile(descriptor.Filename))
            {
                Assert.Equal(ImageFormat.Tiff, image.RawFormat);
                Assert.Equal(new Size(width, height), image.Size);
            }
        }

        [Fact]
        public void Version2PluginIsReturnedAsItIs()
        {
            // Uses the test assembly itself, which holds all three plug-in classes; the factory is
            // expected to return Version2Plugin and report GDI version 2.0.
            string path = typeof(Version2Plugin).Assembly.Location;
            var factory = new GenericInterfaceFactory();

            var automation = factory.CreateAutomationActivity(path);

            Assert.IsType<Version2Plugin>(automation);
            Assert.Equal(new Version(2, 0), automation.GdiVersion());
            Assert.IsType<Version2Plugin>(factory.CreateSetupActivity(path));
        }

        [Fact]
        public void Version1AutomationPluginRunsThroughItsAdapter()
        {
            var activity = FactoryFor<Version1Plugin>().CreateAutomationActivity("plugin.dll");
            var parameters = new Dictionary<string, object> { { "gain", 2 } };

            activity.Initialize(new Project(), parameters);
            // Slice 3, row 1, column 2 with the 40-slice project must reach the plug-in as
            // sliceCount 18, and what the plug-in writes must land in the dictionary given to
            // Initialize.
            var result = activity.Execute("tag", 3, 1, 2);

            Assert.Equal(ActivityResult.Success, result.Result);
            Assert.Same(parameters, result.CustomParameters);
            Assert.Equal(2, parameters["gain"]);
            Assert.Equal("tag", parameters["dataTag"]);
            Assert.Equal(18u, parameters["sliceCount"]);
            // The project arrives as a Version1.ProjectInfo carrying the host's four values.
            var project = Assert.IsType<Version1.ProjectInfo>(parameters["project"]);
            Assert.Equal(new object[] { 7, "Phantom", 0.002, 40u },
                         new object[] { project.ProjectId, project.ProjectName, project.SliceThicknessMeters, project.NumberOfSlices });
            Assert.Equal("title", result.ImageDescriptor.ImageTitle);
            Assert.Equal("legend", result.ImageDescriptor.Legend);
            // The plug-in's 4 by 3 map must come back as a TIFF file of the same size.
            AssertTiff(result.ImageDescriptor, 4, 3);

            // Version1 already reports a TimeSpan, so three minutes passes through; readiness
            // keeps the plug-in's NotReady state and its message.
            Assert.Equal(TimeSpan.FromMinutes(3), activity.DurationEstimate);
            var ready = activity.IsDetectorReady();
            Assert.Equal(DetectorReadyState.NotReady, ready.DetectorReadyState);
            Assert.Equal("cooling", ready.MessageString);
            // Each control call must be forwarded, and the plug-in records it by name in the
            // dictionary that the next assertion checks.
            activity.Pause();
            activity.Resume();
            activity.Stop();
            Assert.True(parameters.ContainsKey("Pause") && parameters.ContainsKey("Resume") && parameters.ContainsKey("Stop"));
            Assert.Equal(new Version(1, 0), activity.GdiVersion());
        }

        [Fact]
        public void BetaAutomationPluginRunsThroughBothAdapters()
        {
            var activity = FactoryFor<BetaPlugin>().CreateAutomationActivity("plugin.dll");

            // The beta Duration of 90 must become a 90-second TimeSpan; the beta contract has no
            // readiness check, yet Ready is expected, with GDI version 0.0.
            Assert.Equal(TimeSpan.FromSeconds(90), activity.DurationEstimate);
            Assert.Equal(DetectorReadyState.Ready, activity.IsDetectorReady().DetectorReadyState);
            Assert.Equal(new Version(0, 0), activity.GdiVersion());

            activity.Initialize(new Project(), new Dictionary<string, object>());
            var result = activity.Execute("tag", 1, 0, 0);
            Assert.Equal(ActivityResult.Success, result.Result);
            AssertTiff(result.ImageDescriptor, 5, 2);

            var error = new InvalidOperationException("detector cold");
            // A second Initialize on the same activity replaces the parameters. An exception
            // stored under "outcome" makes BetaPlugin throw, which must come back as a Fault
            // carrying that exception and its message, with no image.
            activity.Initialize(new Project(), new Dictionary<string, object> { { "outcome", error } });
            result = activity.Execute("tag", 1, 0, 0);
            Assert.Equal(ActivityResult.Fault, result.Result);
            Assert.Same(error, result.Exception);
            Assert.Contains("detector cold", result.MessageString);
            Assert.Null(result.ImageDescriptor);
        }

        [Fact]
        public void Version1SetupPluginGetsProjectAndParameters()
        {
            var activity = FactoryFor<Version1Plugin>().CreateSetupActivity("plugin.dll");
            var parameters = new Dictionary<string, object>();

            activity.Initialize(new Project(), parameters);
            var result = activity.Execute();

            Assert.Equal(ActivityResult.Success, result.Result);
            // The setup result must hand back the very dictionary passed to Initialize.
            Assert.Same(parameters, result.CustomParameters);
            Assert.Equal("Phantom", ((Version1.IProjectInfo)parameters["project"]).ProjectName);
            Assert.Equal(new Version(1, 0), activity.GdiVersion());
        }

        [Fact]
        public void BetaSetupPluginThatThrowsGivesAFault()
        {
            var activity = FactoryFor<BetaPlugin>().CreateSetupActivity("plugin.dll");
            var error = new InvalidOperationException("detector cold");

            // The beta setup Execute returns nothing, so throwing is its only way to fail; the
            // exception must come back inside a Fault result.
            activity.Initialize(new Project(), new Dictionary<string, object> { { "outcome", error } });
            var result = activity.Execute();

            Assert.Equal(ActivityResult.Fault, result.Result);
            Assert.Same(error, result.Exception);
            Assert.Equal(new Version(0, 0), activity.GdiVersion());
        }

        [Fact]
        public void DllWithoutActivityIsNotSupported()
        {
            // The test expects no automation activity in the interface assembly, and the message
            // must name both the path and the interface sought.
            string path = typeof(IDetectorInfo).Assembly.Location;

            var e = Assert.Throws<NotSupportedException>(() => new GenericInterfaceFactory().CreateAutomationActivity(path));

            Assert.Contains(path, e.Message);
            Assert.Contains(typeof(IAutomationActivity).FullName, e.Message);
        }

        [Theory]
        [InlineData(Beta.AutomationResult.Continue, ActivityResult.Success, "")]
        [InlineData(Beta.AutomationResult.Pause, ActivityResult.Abort, "Legacy activity reported PAUSE.")]
        [InlineData(Beta.AutomationResult.Stop, ActivityResult.Abort, "Legacy activity reported STOP.")]
        public void BetaResultsMap(Beta.AutomationResult outcome, ActivityResult expected, string message)
        {
            // Continue maps to Success with an empty message; Pause and Stop both map to Abort and
            // differ only in the message text.
            var activity = FactoryFor<BetaPlugin>().CreateAutomationActivity("plugin.dll");

            activity.Initialize(new Project(), new Dictionary<string, object> { { "outcome", outcome } });
            var result = activity.Execute("tag", 1, 0, 0);

            Assert.Equal(expected, result.Result);
            Assert.Equal(message, result.MessageString);
        }

        [Theory]
        [InlineData(Version1.ActivityResult.Success, ActivityResult.Success)]
        [InlineData(Version1.ActivityResult.Fault, ActivityResult.Fault)]
        [InlineData(Version1.ActivityResult.Abort, ActivityResult.Abort)]
        public void ConversionsMapActivityResults(Version1.ActivityResult result, ActivityResult expected)
        {
            // Each Version1 result must map to the Version2 member of the same name, e.g. Fault to
            // Fault.
            Assert.Equal(expected, Conversions.Convert(result));
        }

        [Theory]
        [InlineData(Version1.DetectorReadyState.Ready, DetectorReadyState.Ready)]
        [InlineData(Version1.DetectorReadyState.NotReady, DetectorReadyState.NotReady)]
        [InlineData(Version1.DetectorReadyState.Fault, DetectorReadyState.Fault)]
        public void ConversionsMapReadyStates(Version1.DetectorReadyState state, DetectorReadyState expected)
        {
            // Likewise, each ready state must map to its namesake.
            Assert.Equal(expected, Conversions.Convert(state));
        }
    }
}
