/*
 * Defines the values that Version2 activities and the host exchange: result and ready-state enums,
 * the project description, and result types for readiness, setup and automation. The result
 * classes take every field in one constructor and keep it read-only, except
 * AutomationActivityResult.ImageDescriptor, which is set afterwards and stays null when no image
 * is given. Both activity results carry the custom parameter dictionary back to the host, and an
 * image is referenced by a file path in an IImageDescriptor rather than held in memory.
 */
using System;
using System.Collections.Generic;

namespace RENDARIO.Applications.GenericInterface.Version2
{
    /// <summary>
    /// Same members in the same order as Version1.ActivityResult, so each older value has a
    /// namesake here.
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

    /// <summary>
    /// The project that an activity runs for; the host hands it in.
    /// </summary>
    public interface IProjectInfo
    {
        int ProjectId { get; }

        string ProjectName { get; }

        double SliceThicknessMeters { get; }

        uint NumberOfSlices { get; }
    }

    public interface IDetectorReadyResult
    {
        DetectorReadyState DetectorReadyState { get; }

        string MessageString { get; }

        Exception Exception { get; }
    }

    public class DetectorReadyResult : IDetectorReadyResult
    {
        /// <summary>
        /// Unlike the settable Version1 class, every field must be passed here, so there is no
        /// default state.
        /// </summary>
        public DetectorReadyResult(DetectorReadyState detectorReadyState, string message, Exception exception)
        {
            DetectorReadyState = detectorReadyState;
            MessageString = message;
            Exception = exception;
        }

        public DetectorReadyState DetectorReadyState { get; }

        public string MessageString { get; }

        public Exception Exception { get; }
    }

    public interface IImageDescriptor
    {
        string ImageTitle { get; }

        string Legend { get; }

        /// <summary>
        /// Path of the image file.
        /// </summary>
        string Filename { get; }
    }

    /// <summary>
    /// All properties are settable and nothing is checked; the tests open Filename and expect a
    /// TIFF file the size of the activity's map.
    /// </summary>
    public class ImageDescriptor : IImageDescriptor
    {
        public string ImageTitle { get; set; }

        public string Legend { get; set; }

        public string Filename { get; set; }
    }

    public interface ISetupActivityResult
    {
        ActivityResult Result { get; }

        Dictionary<string, object> CustomParameters { get; }

        string MessageString { get; }

        Exception Exception { get; }
    }

    public class SetupActivityResult : ISetupActivityResult
    {
        /// <summary>
        /// The dictionary reference is stored as given; the tests expect it to be the same instance
        /// the host passed to Initialize.
        /// </summary>
        public SetupActivityResult(ActivityResult result, Dictionary<string, object> customParameters, string message, Exception exception)
        {
            Result = result;
            CustomParameters = customParameters;
            MessageString = message;
            Exception = exception;
        }

        public ActivityResult Result { get; }

        public Dictionary<string, object> CustomParameters { get; }

        public string MessageString { get; }

        public Exception Exception { get; }
    }

    public interface IAutomationActivityResult
    {
        ActivityResult Result { get; }

        Dictionary<string, object> CustomParameters { get; }

        string MessageString { get; }

        Exception Exception { get; }

        IImageDescriptor ImageDescriptor { get; }
    }

    public class AutomationActivityResult : IAutomationActivityResult
    {
        public AutomationActivityResult(ActivityResult result, Dictionary<string, object> customParameters, string message, Exception exception)
        {
            Result = result;
            CustomParameters = customParameters;
            MessageString = message;
            Exception = exception;
        }

        public ActivityResult Result { get; }

        public Dictionary<string, object> CustomParameters { get; }

        public string MessageString { get; }

        public Exception Exception { get; }

        /// <summary>
        /// The constructor does not set this, so null means no image; the example program checks
        /// for that before printing.
        /// </summary>
        public IImageDescriptor ImageDescriptor { get; set; }
    }
}
