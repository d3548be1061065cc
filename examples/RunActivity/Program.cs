/*
 * Runs one activity from a plug-in DLL from the command line, as a host would. Main checks the
 * arguments and asks GenericInterfaceFactory for an automation or setup activity. It prints the
 * activity's detector details through Describe, calls Initialize with a SampleProject and an empty
 * parameter dictionary, runs Execute once and prints the outcome through Print. Initialize always
 * comes before Execute in both branches. The exit code is 1 for a usage error or a
 * NotSupportedException from the factory and 0 otherwise; any other exception is not caught here.
 */
using System;
using System.Collections.Generic;

using RENDARIO.Applications.GenericInterface.Version2;
using RENDARIO.Applications.GenericInterfaceFactory;

namespace RunActivity
{
    /// <summary>
    /// Does a host program's part: asks the factory for the activity of a plug-in DLL and runs it.
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// The host's project, with sample values.
        /// </summary>
        private class SampleProject : IProjectInfo
        {
            /// <summary>
            /// Fixed values: project 1, ten slices, each 0.001 m (1 mm) thick.
            /// </summary>
            public int ProjectId { get { return 1; } }

            public string ProjectName { get { return "Sample project"; } }

            public double SliceThicknessMeters { get { return 0.001; } }

            public uint NumberOfSlices { get { return 10; } }
        }

        private static int Main(string[] args)
        {
            // Accepts exactly two or three arguments with a literal mode first: "setup x.dll"
            // passes, while "run x.dll" or a bare "automation" prints the usage and returns 1.
            if (args.Length < 2 || args.Length > 3 || (args[0] != "automation" && args[0] != "setup"))
            {
                Console.Error.WriteLine("usage: RunActivity.exe automation|setup <plugin.dll> [dataTag]");
                return 1;
            }

            var factory = new GenericInterfaceFactory();
            try
            {
                if (args[0] == "automation")
                {
                    IAutomationActivity activity = factory.CreateAutomationActivity(args[1]);
                    Describe(activity);
                    activity.Initialize(new SampleProject(), new Dictionary<string, object>());
                    // The optional third argument is the data tag, otherwise "sample"; the
                    // position is fixed at slice 1, row 0, column 0.
                    IAutomationActivityResult result = activity.Execute(args.Length > 2 ? args[2] : "sample", 1, 0, 0);
                    Print(result.Result, result.MessageString, result.CustomParameters);
                    // ImageDescriptor is a settable property that can remain null, so an image
                    // line is printed only when the activity set one.
                    if (result.ImageDescriptor != null)
                    {
                        Console.WriteLine("Image: {0} in {1}", result.ImageDescriptor.ImageTitle, result.ImageDescriptor.Filename);
                    }
                }
                else
                {
                    ISetupActivity activity = factory.CreateSetupActivity(args[1]);
                    Describe(activity);
                    activity.Initialize(new SampleProject(), new Dictionary<string, object>());
                    ISetupActivityResult result = activity.Execute();
                    Print(result.Result, result.MessageString, result.CustomParameters);
                }
            }
            catch (NotSupportedException e)
            {
                // Only NotSupportedException becomes exit code 1, with the factory's message
                // written to the error stream.
                Console.Error.WriteLine(e.Message);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Takes IDetectorInfo, the base of both Version2 activity interfaces, so one method serves
        /// both branches of Main.
        /// </summary>
        private static void Describe(IDetectorInfo activity)
        {
            Console.WriteLine("Name: {0}", activity.Name);
            Console.WriteLine("Company: {0}", activity.Company);
            Console.WriteLine("Version: {0}", activity.Version);
            Console.WriteLine("GDI version: {0}", activity.GdiVersion());
            IDetectorReadyResult ready = activity.IsDetectorReady();
            Console.WriteLine("Detector: {0} {1}", ready.DetectorReadyState, ready.MessageString);
        }

        /// <summary>
        /// Takes the result fields one by one because the automation and setup result interfaces
        /// share no base type; parameters print in the dictionary's enumeration order.
        /// </summary>
        private static void Print(ActivityResult result, string message, Dictionary<string, object> customParameters)
        {
            Console.WriteLine("Result: {0} {1}", result, message);
            foreach (var parameter in customParameters)
            {
                Console.WriteLine("Parameter: {0} = {1}", parameter.Key, parameter.Value);
            }
        }
    }
}
