/*
 * Declares the asynchronous operations and events a camera implementation exposes: starting and
 * stopping, single and multi-frame capture, video recording, focus, flash, and resolution for
 * preview, capture and video. The events are named in pairs around transitions, such as Starting
 * before Started and Stopping before Stopped. The Supports flags report which focus and flash
 * features exist, and GetNativeCamera gives typed access to the underlying camera object.
 */
namespace Microsoft.Research.VisionTools.Toolkit
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// Defines the components of a cross-platform camera.
    /// </summary>
    public interface ICamera
    {
        event EventHandler CameraStarting;

        event EventHandler CameraStarted;

        event EventHandler CameraStopping;

        event EventHandler CameraStopped;

        event EventHandler<CaptureEventArgs> CaptureCompleted;

        event EventHandler CaptureRequested;

        event EventHandler CaptureMultipleFrameSaved;

        event EventHandler CaptureStarted;

        /// <summary>
        /// Only the two video-recording events raised before a change, Starting and Stopping, carry
        /// DeferrableEventArgs; the other events use EventArgs or the capture and focus argument
        /// types.
        /// </summary>
        event EventHandler<DeferrableEventArgs> VideoRecordingStarting;

        event EventHandler VideoRecordingStarted;

        event EventHandler<DeferrableEventArgs> VideoRecordingStopping;

        event EventHandler VideoRecordingCompleted;

        event EventHandler FocusCleared;

        event EventHandler<FocusEventArgs> FocusLocked;

        event EventHandler<FocusEventArgs> FocusRequested;

        event EventHandler<FocusEventArgs> FocusStarted;

        bool SupportsAutoFocus { get; }

        bool SupportsFocus { get; }

        bool SupportsContinuousFocus { get; }

        bool IsContinuousFocusEnabled { get; set; }

        bool SupportsFlash { get; }

        bool SupportsContinuousFlash { get; }

        /// <summary>
        /// Exposed in degrees as an int, with a getter only.
        /// </summary>
        int ImageOrientationDegrees { get; }

        Task SetFlashMode(FlashMode mode);

        Task<FlashMode> GetFlashMode();

        Task AutoFocus();

        Task<IImageHandle> Capture(string source);

        Task StartRecordingVideo(string filename);

        Task StopRecordingVideo();

        /// <summary>
        /// Takes the frame count as a signed int and returns the handles as a list.
        /// </summary>
        Task<IList<IImageHandle>> CaptureMultiple(int amount);

        Task Focus(int x, int y);

        Task<CameraResolution> GetPreviewResolution();

        Task<CameraResolution> GetCaptureResolution();

        Task<CameraResolution> GetVideoResolution();

        /// <summary>
        /// The resolution setters take an unsigned width and height and return a CameraResolution.
        /// </summary>
        Task<CameraResolution> SetCaptureResolution(uint width, uint height);

        Task<CameraResolution> SetVideoResolution(uint width, uint height);

        /// <summary>
        /// Gets the specified object of the ICamera client.
        /// </summary>
        /// <typeparam name="T">The type of the object to be retrieved.</typeparam>
        /// <returns>An instance of the specified object type.</returns>
        Task<T> GetNativeCamera<T>();

        Task<IImageHandle> GetPreviewFrame();

        Task<CameraResolution> SetPreviewResolution(uint width, uint height);

        Task Start();

        Task Stop();
    }
}
