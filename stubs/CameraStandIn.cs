// Stand-in for the device's cameras, which the platform provides on a phone: no device is here.
// It is not part of the toolkit; the tests and the example hand it to CameraViewModel.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Research.VisionTools.Toolkit.Stubs
{
    /// <summary>
    /// Hands out the stand-in rear camera and, where the device has one, the front facing camera.
    /// </summary>
    public class StandInCameraFactory : ICameraFactory
    {
        private readonly StandInRearCamera rearCamera = new StandInRearCamera();
        private readonly StandInFrontFacingCamera frontFacingCamera;

        public StandInCameraFactory(bool hasFrontFacingCamera = true)
        {
            this.frontFacingCamera = hasFrontFacingCamera ? new StandInFrontFacingCamera() : null;
        }

        public T GetCamera<T>() where T : ICamera
        {
            if (typeof(T) == typeof(IRearCamera))
            {
                return (T)(ICamera)this.rearCamera;
            }

            if (typeof(T) == typeof(IFrontFacingCamera))
            {
                return (T)(ICamera)this.frontFacingCamera;
            }

            return default(T);
        }
    }

    /// <summary>
    /// The rear camera: it supports flash, continuous flash and autofocus.
    /// </summary>
    public class StandInRearCamera : StandInCamera, IRearCamera
    {
        public StandInRearCamera()
            : base(3264, 2448, true)
        {
        }
    }

    /// <summary>
    /// The front facing camera: it supports neither flash nor autofocus.
    /// </summary>
    public class StandInFrontFacingCamera : StandInCamera, IFrontFacingCamera
    {
        public StandInFrontFacingCamera()
            : base(1280, 960, false)
        {
        }
    }

    /// <summary>
    /// A blank image of a given size.
    /// </summary>
    public class StandInImage : IImageHandle
    {
        public StandInImage(uint width, uint height)
        {
            this.Width = width;
            this.Height = height;
        }

        public uint Width { get; private set; }

        public uint Height { get; private set; }

        public Task<byte[]> GetAsJpeg()
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// A camera that raises the events a device's camera raises and captures blank images.
    /// </summary>
    public abstract class StandInCamera : ICamera
    {
        private readonly uint width;
        private readonly uint height;
        private FlashMode flashMode = FlashMode.Disabled;

        protected StandInCamera(uint width, uint height, bool supportsFlashAndFocus)
        {
            this.width = width;
            this.height = height;
            this.SupportsFlash = supportsFlashAndFocus;
            this.SupportsContinuousFlash = supportsFlashAndFocus;
            this.SupportsAutoFocus = supportsFlashAndFocus;
        }

        public event EventHandler CameraStarting;

        public event EventHandler CameraStarted;

        public event EventHandler CameraStopping;

        public event EventHandler CameraStopped;

        public event EventHandler<CaptureEventArgs> CaptureCompleted;

        public event EventHandler CaptureRequested { add { } remove { } }

        public event EventHandler CaptureMultipleFrameSaved;

        public event EventHandler CaptureStarted;

        public event EventHandler<DeferrableEventArgs> VideoRecordingStarting;

        public event EventHandler VideoRecordingStarted;

        public event EventHandler<DeferrableEventArgs> VideoRecordingStopping;

        public event EventHandler VideoRecordingCompleted;

        public event EventHandler FocusCleared { add { } remove { } }

        public event EventHandler<FocusEventArgs> FocusLocked;

        public event EventHandler<FocusEventArgs> FocusRequested { add { } remove { } }

        public event EventHandler<FocusEventArgs> FocusStarted;

        public bool SupportsAutoFocus { get; private set; }

        public bool SupportsFlash { get; private set; }

        public bool SupportsContinuousFlash { get; private set; }

        public bool SupportsFocus
        {
            get { throw new NotSupportedException(); }
        }

        public bool SupportsContinuousFocus
        {
            get { throw new NotSupportedException(); }
        }

        public bool IsContinuousFocusEnabled
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public int ImageOrientationDegrees
        {
            get { throw new NotSupportedException(); }
        }

        public Task Start()
        {
            this.CameraStarting.RaiseIfNotNull(this);
            this.CameraStarted.RaiseIfNotNull(this);
            return Task.CompletedTask;
        }

        public Task Stop()
        {
            this.CameraStopping.RaiseIfNotNull(this);
            this.CameraStopped.RaiseIfNotNull(this);
            return Task.CompletedTask;
        }

        public Task<IImageHandle> Capture(string source)
        {
            this.CaptureStarted.RaiseIfNotNull(this);
            IImageHandle image = new StandInImage(this.width, this.height);
            this.CaptureCompleted.RaiseIfNotNull(this, new CaptureEventArgs(new List<IImageHandle> { image }, source));
            return Task.FromResult(image);
        }

        public Task<IList<IImageHandle>> CaptureMultiple(int amount)
        {
            IList<IImageHandle> images = new List<IImageHandle>();
            for (int i = 0; i < amount; i++)
            {
                images.Add(new StandInImage(this.width, this.height));
                this.CaptureMultipleFrameSaved.RaiseIfNotNull(this);
            }

            return Task.FromResult(images);
        }

        public async Task StartRecordingVideo(string filename)
        {
            await this.VideoRecordingStarting.RaiseIfNotNullAndProcessDeferralsAsync(this, new DeferrableEventArgs());
            this.VideoRecordingStarted.RaiseIfNotNull(this);
        }

        public async Task StopRecordingVideo()
        {
            await this.VideoRecordingStopping.RaiseIfNotNullAndProcessDeferralsAsync(this, new DeferrableEventArgs());
            this.VideoRecordingCompleted.RaiseIfNotNull(this);
        }

        public Task SetFlashMode(FlashMode mode)
        {
            this.flashMode = mode;
            return Task.CompletedTask;
        }

        public Task<FlashMode> GetFlashMode()
        {
            return Task.FromResult(this.flashMode);
        }

        public Task AutoFocus()
        {
            this.FocusStarted.RaiseIfNotNull(this, new FocusEventArgs());
            this.FocusLocked.RaiseIfNotNull(this, new FocusEventArgs());
            return Task.CompletedTask;
        }

        public Task Focus(int x, int y)
        {
            throw new NotSupportedException();
        }

        public Task<CameraResolution> GetPreviewResolution()
        {
            throw new NotSupportedException();
        }

        public Task<CameraResolution> GetCaptureResolution()
        {
            throw new NotSupportedException();
        }

        public Task<CameraResolution> GetVideoResolution()
        {
            throw new NotSupportedException();
        }

        public Task<CameraResolution> SetCaptureResolution(uint width, uint height)
        {
            throw new NotSupportedException();
        }

        public Task<CameraResolution> SetVideoResolution(uint width, uint height)
        {
            throw new NotSupportedException();
        }

        public Task<T> GetNativeCamera<T>()
        {
            throw new NotSupportedException();
        }

        public Task<IImageHandle> GetPreviewFrame()
        {
            throw new NotSupportedException();
        }

        public Task<CameraResolution> SetPreviewResolution(uint width, uint height)
        {
            throw new NotSupportedException();
        }
    }
}
