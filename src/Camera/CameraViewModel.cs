using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// ViewModel backing a camera in XAML based applications
    /// </summary>
    public class CameraViewModel : Notifier
    {
        #region fields

        /// <summary>
        /// Stores an instance of the rear camera
        /// </summary>
        private IRearCamera rearCamera;

        /// <summary>
        /// Stores an instance of the front facing camera
        /// </summary>
        private IFrontFacingCamera frontFacingCamera;

        /// <summary>
        /// The current camera, initialized to the rear camera
        /// </summary>
        private ICamera camera;

        #endregion

        /// <summary>
        /// Raised when an image has been captured
        /// </summary>
        public EventHandler<CaptureEventArgs> CameraCapture;

        /// <summary>
        /// The synchronization context used to post shot counters back to the UI thread
        /// </summary>
        private System.Threading.SynchronizationContext uiContext;
        
        /// <summary>
        /// Stores a value representing the number of shots taken by the user
        /// </summary>
        private int shotCounter;

        /// <summary>
        /// Gets or sets the shotCounter.
        /// </summary>
        /// <value>The shotCounter.</value>
        public int ShotCounter
        {
            get { return shotCounter; }
            private set
            {
                // We must run on the UI thread, so set it appropriately here
                shotCounter = value;
                // The field changes at once, but the ShotCounter and ShowShotCounter notifications
                // are queued to the context captured in the constructor. Bound views see the new
                // value only after that post runs.
                uiContext.Post(NotifyShotCounterChanged, null);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the ShotCounter
        /// </summary>
        public bool ShowShotCounter
        {
            // This has no setter of its own. It is recomputed whenever ShotCounter is set, because
            // NotifyShotCounterChanged raises a change for it too.
            get { return shotCounter > 0; }
        }

        /// <summary>
        /// Stores a value indicating whether the app is currently capturing a collage by stitching images
        /// </summary>
        private bool inCollageMode;

        /// <summary>
        /// Gets or sets a value indicating whether the app is currently capturing a collage by stitching images.
        /// </summary>
        /// <value>A value indicating whether the app is currently capturing a collage by stitching images.</value>
        public bool InCollageMode
        {
            get { return inCollageMode; }
            internal set
            {
                inCollageMode = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the command called when the user completes collage capture
        /// </summary>
        public Command FinishCollageCommand { get; private set; }

        /// <summary>
        /// The collection of captured images currently in the collage
        /// </summary>
        private List<IImageHandle> collageImages = new List<IImageHandle>();

        private FlashMode currentFlashMode = FlashMode.Disabled;

        /// <summary>
        /// Creates the ViewModel used to back a camera instance
        /// </summary>
        /// <param name="cameraFactory">The camera factory used to instantiate a camera instance on the current device</param>
        public CameraViewModel(ICameraFactory cameraFactory)
        {
            if (cameraFactory == null)
            {
                throw new ArgumentNullException("cameraFactory");
            }
            
            // ShotCounter posts its notifications to this context, so the view model has to be
            // constructed on the UI thread.
            this.uiContext = System.Threading.SynchronizationContext.Current;

            this.rearCamera = cameraFactory.GetCamera<IRearCamera>();
            this.frontFacingCamera = cameraFactory.GetCamera<IFrontFacingCamera>();

            // The rear camera starts as current. The handlers below are attached only to the
            // current camera, and ToggleFrontFacingCamera moves them to the other one.
            this.camera = this.rearCamera;

            this.camera.CameraStarted += camera_CameraStarted;
            this.camera.CaptureCompleted += this.camera_CaptureCompleted;
            this.camera.CaptureMultipleFrameSaved += camera_CaptureMultipleFrameSaved;
            this.camera.VideoRecordingStarting += camera_VideoRecordingStarting;
            this.camera.VideoRecordingCompleted += camera_VideoRecordingCompleted;

            // These lambdas read this.camera each time they run, so they follow camera switches
            // without being rebuilt.
            this.AutoFocusCommand = new Command(() => this.camera.AutoFocus(), () => this.camera.SupportsAutoFocus);
            this.ToggleFrontFacingCommand = new Command(ToggleFrontFacingCamera, () => this.CanToggleFrontFacingCamera);
            this.ToggleFlashStateCommand = new AsyncCommand(this.ToggleFlashState, () => this.CanToggleFlashState);
            this.ToggleTorchStateCommand = new AsyncCommand(this.ToggleTorchState, () => this.CanToggleTorchState);

            this.FinishCollageCommand = new Command(() =>
            {
                this.FinishCollageMode();
            });
        }

        private void camera_VideoRecordingCompleted(object sender, EventArgs e)
        {
            // IsRecordingVideo is an auto-property, so its change is raised by hand. The toggle
            // command is then re-evaluated because switching cameras is blocked while recording.
            this.IsRecordingVideo = false;
            this.NotifyPropertyChanged(() => this.IsRecordingVideo);

            this.ToggleFrontFacingCommand.RaiseCanExecuteChanged();
        }

        private void camera_VideoRecordingStarting(object sender, EventArgs e)
        {
            // This mirrors the completed handler. While recording, CanToggleFrontFacingCamera is
            // false.
            this.IsRecordingVideo = true;
            this.NotifyPropertyChanged(() => this.IsRecordingVideo);

            this.ToggleFrontFacingCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Handles the camera capture event
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The event data describing the image</param>
        private void camera_CaptureCompleted(object sender, CaptureEventArgs e)
        {
            this.LogCheckpoint();

            // Captures whose Source is "Collage" are collected rather than forwarded. Only the
            // first image of each such capture is kept.
            if (e.Source == "Collage")
            {
                this.LogInfo("Added to collage collection");

                collageImages.Add(e.Images[0]);

                this.InCollageMode = true;
                this.ShotCounter += 1;

                // The eighth image emits the collage automatically. FinishCollageMode then
                // replaces the list, so this path never holds more than 8 images.
                if (this.collageImages.Count == 8)
                {
                    this.FinishCollageMode();
                }
            }
            else if (CameraCapture != null)
            {
                this.LogInfo("Captured!");
                CameraCapture.Invoke(sender, e);
            }
        }

        /// <summary>
        /// Determines whether this instance has a front facing camera.
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance has a front facing camera; otherwise, <c>false</c>.
        /// </returns>
        public Boolean HasFrontFacingCamera
        {
            get { return this.frontFacingCamera != null; }
        }

        public Boolean CanToggleFrontFacingCamera
        {
            // cameraStarted is cleared on every switch and set again only when the new camera
            // raises CameraStarted. This prevents a second switch before the first camera has
            // started.
            get { return this.frontFacingCamera != null && this.cameraStarted && !this.IsRecordingVideo; }
        }

        public Boolean CanToggleFlashState
        {
            // This reads the current camera at call time. It changes after a switch even though
            // nothing here raises CanExecuteChanged for it.
            get { return CurrentCamera.SupportsFlash; }
        }

        public Boolean CanToggleTorchState
        {
            get { return CurrentCamera.SupportsContinuousFlash; }
        }

        /// <summary>
        /// Gets the current camera in use by applications
        /// </summary>
        /// <value>The current camera in use by applications.</value>
        public ICamera CurrentCamera
        {
            get { return this.camera ; }
        }

        /// <summary>
        /// Gets the other camera, if one exists
        /// </summary>
        public ICamera OtherCamera
        {
            get
            {
                // This is the front-facing camera while the rear one is current. It can be null on
                // devices without a front-facing camera.
                return this.camera != this.frontFacingCamera ?
                    this.frontFacingCamera as ICamera :
                    this.rearCamera;
            }
        }

        public FlashMode FlashMode
        {
            get { return currentFlashMode; }
            private set
            {
                currentFlashMode = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the command to trigger autofocus
        /// </summary>
        /// <value>The autofocus command.</value>
        public ICommand AutoFocusCommand { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a video is currently being recorded.
        /// </summary>
        /// <value>A value indicating whether a video is currently being recorded.</value>
        public Boolean IsRecordingVideo { get; private set; }

        /// <summary>
        /// Toggles the front facing camera.
        /// </summary>
        private void ToggleFrontFacingCamera()
        {
            // A toggle is ignored until the current camera has raised CameraStarted.
            if (this.cameraStarted)
            {
                this.cameraStarted = false;
                this.LogCheckpoint();
                // Handlers are moved from the old camera to the new one, so only the current
                // camera's events reach this view model.
                this.camera.CaptureCompleted -= camera_CaptureCompleted;
                this.camera.CameraStarted -= camera_CameraStarted;
                this.camera.CaptureMultipleFrameSaved -= camera_CaptureMultipleFrameSaved;
                this.camera.VideoRecordingStarting -= camera_VideoRecordingStarting;
                this.camera.VideoRecordingCompleted -= camera_VideoRecordingCompleted;

                this.camera = this.camera == this.rearCamera ?
                    frontFacingCamera as ICamera :
                    rearCamera;

                this.camera.CaptureCompleted += camera_CaptureCompleted;
                this.camera.CameraStarted += camera_CameraStarted;
                this.camera.CaptureMultipleFrameSaved += camera_CaptureMultipleFrameSaved;
                this.camera.VideoRecordingStarting += camera_VideoRecordingStarting;
                this.camera.VideoRecordingCompleted += camera_VideoRecordingCompleted;

                this.ToggleFrontFacingCommand.RaiseCanExecuteChanged();
                // The view must re-read CurrentCamera. The flash and torch commands are
                // re-evaluated once the new camera raises CameraStarted.
                this.NotifyPropertyChanged(() => CurrentCamera);
            }
        }

        private async Task ToggleFlashState()
        {
            var previousState = this.currentFlashMode;

            // This cycles Enabled, then Disabled, then Auto, then back to Enabled. Any other mode,
            // such as Continuous, stays unchanged but is still sent to the camera.
            switch (this.FlashMode)
            {
                case FlashMode.Enabled:
                    this.FlashMode = FlashMode.Disabled; break;
                case FlashMode.Disabled:
                    this.FlashMode = FlashMode.Auto; break;
                case FlashMode.Auto:
                    this.FlashMode = FlashMode.Enabled; break;
            }

            this.LogDiagnostic($"Was {previousState}, now {this.FlashMode}");
            // FlashMode is already updated and notified before the camera applies it.
            await this.CurrentCamera.SetFlashMode(this.FlashMode);
        }

        private async Task ToggleTorchState()
        {
            var previousState = this.currentFlashMode;
            // From any mode other than Continuous this goes to Continuous; from Continuous it goes
            // to Disabled.
            this.FlashMode = this.currentFlashMode == FlashMode.Continuous ? FlashMode.Disabled : FlashMode.Continuous;
            
            this.LogDiagnostic($"Was {previousState}, now {this.FlashMode}");
            await this.CurrentCamera.SetFlashMode(this.FlashMode);
        }

        // Private Members
        // ---------------

        private void FinishCollageMode()
        {
            this.LogInfo("Collage capture complete");

            if (CameraCapture != null)
            {
                // Subscribers receive the list itself. It is replaced below rather than cleared,
                // so the list they hold keeps its images.
                this.CameraCapture(this, new CaptureEventArgs(this.collageImages, "Collage"));
            }

            // State is reset even when there is no subscriber, in which case the collected images
            // are discarded.
            this.InCollageMode = false;
            this.ShotCounter = 0;
            this.collageImages = new List<IImageHandle>();
        }

        private bool cameraStarted;

        void camera_CameraStarted(object sender, EventArgs e)
        {
            // Flash and torch support depend on the started camera, so all three commands are
            // re-evaluated.
            cameraStarted = true;
            this.ToggleFlashStateCommand.RaiseCanExecuteChanged();
            this.ToggleTorchStateCommand.RaiseCanExecuteChanged();
            this.ToggleFrontFacingCommand.RaiseCanExecuteChanged();
        }

        void NotifyShotCounterChanged(object o)
        {
            NotifyPropertyChanged("ShotCounter");
            this.NotifyPropertyChanged(() => this.ShowShotCounter);
        }

        void camera_CaptureMultipleFrameSaved(object sender, EventArgs e)
        {
            // Each saved frame of a multi-frame capture adds one shot, and this also makes
            // ShowShotCounter true.
            this.ShotCounter++;
        }

        /// <summary>
        /// Gets the ToggleFlashStateCommand. This command allows for cycling FlashMode amongst Auto, Enabled and Disabled.
        /// </summary>
        public AsyncCommand ToggleFlashStateCommand { get; set; }

        /// <summary>
        /// Gets the ToggleTorchStateCommand. This command allows for cycling FlashMode between Continuous and Off.
        /// </summary>
        public AsyncCommand ToggleTorchStateCommand { get; set; }

        /// <summary>
        /// Gets the ToggleFrontFacingCommand. This command allows for switching between front facing and rear cameras.
        /// </summary>
        /// <value>The ToggleFrontFacingCommand.</value>
        public Command ToggleFrontFacingCommand { get; set; }
    }
}
