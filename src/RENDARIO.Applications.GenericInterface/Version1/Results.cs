/*
 * Defines the values Version1 activities return: result and ready-state enums, the project
 * description, and result classes for readiness, automation and setup. ProjectInfo and the two
 * activity result classes set every property once in a constructor and expose it read-only.
 * DetectorReadyResult alone has setters and is filled by object initializers. An automation result
 * carries either a map with title and legend, or a result code with a message and optional
 * exception, depending on the constructor used.
 */
using System;
using System.Drawing;

namespace RENDARIO.Applications.GenericInterface.Version1
{
    /// <summary>
    /// The three members match Version2.ActivityResult name for name and in order; the tests expect
    /// each to convert to its namesake.
    /// </summary>
    public enum ActivityResult
    {
        Success,
        Fault,
        Abort
    }

    public enum DetectorReadyState
    {
        Ready,
        NotReady,
        Fault
    }

    public interface IProjectInfo
    {
        int ProjectId { get; }

        string ProjectName { get; }

        double SliceThicknessMeters { get; }

        uint NumberOfSlices { get; }
    }

    /// <summary>
    /// Immutable implementation; the tests expect a Version1 plug-in to receive the host's project
    /// as this type, holding the same four values.
    /// </summary>
    public class ProjectInfo : IProjectInfo
    {
        public ProjectInfo(int projectId, string projectName, double sliceThicknessMeters, uint numberOfSlices)
        {
            ProjectId = projectId;
            ProjectName = projectName;
            SliceThicknessMeters = sliceThicknessMeters;
            NumberOfSlices = numberOfSlices;
        }

        public int ProjectId { get; }

        public string ProjectName { get; }

        public double SliceThicknessMeters { get; }

        public uint NumberOfSlices { get; }
    }

    public interface IDetectorReadyResult
    {
        DetectorReadyState DetectorReadyState { get; }

        string MessageString { get; }

        Exception Exception { get; }
    }

    /// <summary>
    /// A new instance means Ready.
    /// </summary>
    public class DetectorReadyResult : IDetectorReadyResult
    {
        /// <summary>
        /// Left unset, the state is Ready because Ready is the first member (value 0), and the
        /// message and exception stay null.
        /// </summary>
        public DetectorReadyState DetectorReadyState { get; set; }

        public string MessageString { get; set; }

        public Exception Exception { get; set; }
    }

    public interface IAutomationActivityResult
    {
        ActivityResult Result { get; }

        string MessageString { get; }

        Exception Exception { get; }

        Image Map { get; }

        string MapTitle { get; }

        string Legend { get; }
    }

    public class AutomationActivityResult : IAutomationActivityResult
    {
        /// <summary>
        /// Leaves Exception null, and Map, MapTitle and Legend null, as does every constructor but
        /// the map one.
        /// </summary>
        public AutomationActivityResult(ActivityResult result, string message)
            : this(result, message, null)
        {
        }

        public AutomationActivityResult(ActivityResult result, string message, Exception exception)
        {
            Result = result;
            MessageString = message;
            Exception = exception;
        }

        /// <summary>
        /// A Success with the given map.
        /// </summary>
        public AutomationActivityResult(Image map, string mapTitle, string legend)
            : this(ActivityResult.Success, string.Empty, null)
        {
            // The chained constructor first sets Success and an empty message; only then are the
            // map fields filled.
            Map = map;
            MapTitle = mapTitle;
            Legend = legend;
        }

        public ActivityResult Result { get; }

        public string MessageString { get; }

        public Exception Exception { get; }

        public Image Map { get; }

        public string MapTitle { get; }

        public string Legend { get; }
    }

    public interface ISetupActivityResult
    {
        ActivityResult Result { get; }

        string MessageString { get; }

        Exception Exception { get; }
    }

    public class SetupActivityResult : ISetupActivityResult
    {
        /// <summary>
        /// A Success.
        /// </summary>
        public SetupActivityResult()
            : this(ActivityResult.Success, string.Empty, null)
        {
        }

        /// <summary>
        /// Exception may be null; the parameterless constructor passes null together with Success
        /// and an empty message.
        /// </summary>
        public SetupActivityResult(ActivityResult result, string message, Exception exception)
        {
            Result = result;
            MessageString = message;
            Exception = exception;
        }

        public ActivityResult Result { get; }

        public string MessageString { get; }

        public Exception Exception { get; }
    }
}
