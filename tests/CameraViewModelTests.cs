/*
 * Drives CameraViewModel through the stub camera factory. The stub raises its start, recording,
 * focus and capture events synchronously when its methods are called, so each test calls camera
 * methods directly and then reads the view model's commands and state. The rear stub supports
 * flash and autofocus and captures 3264-wide images; the front stub supports neither. Captures
 * that the view model hands on through CameraCapture are collected in captures, a list that starts
 * empty for each test instance.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Research.VisionTools.Toolkit.Stubs;
using Xunit;

namespace Microsoft.Research.VisionTools.Toolkit.Tests
{
    public class CameraViewModelTests
    {
        private readonly List<CaptureEventArgs> captures = new List<CaptureEventArgs>();

        public CameraViewModelTests()
        {
            // Installs a plain SynchronizationContext as current before any view model is created;
            // its Post queues work to the thread pool, and its Send runs the work at once.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
        }

        private CameraViewModel Create(bool hasFrontFacingCamera = true)
        {
            // Passing false makes the factory give null for the front camera.
            var viewModel = new CameraViewModel(new StandInCameraFactory(hasFrontFacingCamera));
            viewModel.CameraCapture += (s, e) => this.captures.Add(e);
            return viewModel;
        }

        [Fact]
        public void CameraViewModel_ResolvedWithTheCameraFactoryTogglesTheFlash()
        {
            var resolver = new TypeResolver();
            // Registers the factory instance for ICameraFactory so that Resolve can supply it to
            // the CameraViewModel constructor.
            resolver.RegisterType<ICameraFactory, StandInCameraFactory>(new StandInCameraFactory());
            var viewModel = resolver.Resolve<CameraViewModel>();

            viewModel.CurrentCamera.Start();
            // One toggle from the stub's initial Disabled gives Auto, both in the view model and
            // on the camera.
            viewModel.ToggleFlashStateCommand.Execute(null);

            Assert.Equal(FlashMode.Auto, viewModel.FlashMode);
            Assert.Equal(FlashMode.Auto, viewModel.CurrentCamera.GetFlashMode().Result);
        }

        [Fact]
        public void FlashCyclesDisabledAutoEnabledAndTheTorchTogglesContinuous()
        {
            var viewModel = this.Create();
            var modes = new List<FlashMode>();

            // Three toggles walk from Disabled to Auto, then Enabled, then back to Disabled, read
            // from the camera after each toggle.
            for (int i = 0; i < 3; i++)
            {
                viewModel.ToggleFlashStateCommand.Execute(null);
                modes.Add(viewModel.CurrentCamera.GetFlashMode().Result);
            }

            // The torch sets Continuous, and a second press returns to Disabled.
            viewModel.ToggleTorchStateCommand.Execute(null);
            modes.Add(viewModel.FlashMode);
            viewModel.ToggleTorchStateCommand.Execute(null);
            modes.Add(viewModel.CurrentCamera.GetFlashMode().Result);

            Assert.Equal(new[] { FlashMode.Auto, FlashMode.Enabled, FlashMode.Disabled, FlashMode.Continuous, FlashMode.Disabled }, modes);
        }

        [Fact]
        public void FrontFacingToggle_WaitsForTheCameraToStartAndNotRecording()
        {
            var viewModel = this.Create();
            var rear = viewModel.CurrentCamera;

            // The switch is disabled before the camera has started.
            Assert.False(viewModel.ToggleFrontFacingCommand.CanExecute(null));
            rear.Start();
            rear.StartRecordingVideo("clip").Wait();
            Assert.True(viewModel.IsRecordingVideo);
            // Recording disables the switch although the camera has started; stopping clears
            // IsRecordingVideo and lets the Execute below switch cameras.
            Assert.False(viewModel.ToggleFrontFacingCommand.CanExecute(null));
            rear.StopRecordingVideo().Wait();
            Assert.False(viewModel.IsRecordingVideo);

            // After the switch, the front camera is current, the rear one becomes OtherCamera, and
            // the switch is disabled again.
            viewModel.ToggleFrontFacingCommand.Execute(null);

            Assert.IsAssignableFrom<IFrontFacingCamera>(viewModel.CurrentCamera);
            Assert.Same(rear, viewModel.OtherCamera);
            Assert.False(viewModel.ToggleFrontFacingCommand.CanExecute(null));
        }

        [Fact]
        public void ACameraWithoutFlashOrFrontCameraCannotToggleThem()
        {
            var viewModel = this.Create();
            var withoutFront = this.Create(false);
            viewModel.CurrentCamera.Start();
            withoutFront.CurrentCamera.Start();

            // Switching to the front camera, which has no flash or autofocus, disables the flash,
            // torch and autofocus commands.
            viewModel.ToggleFrontFacingCommand.Execute(null);

            Assert.False(viewModel.ToggleFlashStateCommand.CanExecute(null));
            Assert.False(viewModel.ToggleTorchStateCommand.CanExecute(null));
            Assert.False(viewModel.AutoFocusCommand.CanExecute(null));
            Assert.True(viewModel.HasFrontFacingCamera);
            // With no front camera from the factory, HasFrontFacingCamera is false and the switch
            // stays disabled even after the rear camera has started.
            Assert.False(withoutFront.HasFrontFacingCamera);
            Assert.False(withoutFront.ToggleFrontFacingCommand.CanExecute(null));
        }

        [Fact]
        public void AutoFocusCommand_FocusesTheCamera()
        {
            var viewModel = this.Create();
            var locked = false;
            viewModel.CurrentCamera.FocusLocked += (s, e) => locked = true;

            // The stub's AutoFocus raises FocusStarted and then FocusLocked before returning, so
            // locked is set once Execute returns, without the camera being started.
            viewModel.AutoFocusCommand.Execute(null);

            Assert.True(locked);
        }

        [Fact]
        public void ASingleCaptureGoesStraightToCameraCapture()
        {
            var viewModel = this.Create();

            // The source Photo is handed straight on as one capture with one image of the rear
            // camera's 3264 width.
            viewModel.CurrentCamera.Capture("Photo");

            var capture = Assert.Single(this.captures);
            Assert.Equal("Photo", capture.Source);
            Assert.Equal(3264u, Assert.Single(capture.Images).Width);
            Assert.False(viewModel.InCollageMode);
        }

        [Fact]
        public void ACollageIsHandedOnAfterEightImagesOrWhenFinished()
        {
            var viewModel = this.Create();

            // Seven Collage captures are held back: nothing reaches CameraCapture yet, and the
            // counter shows 7.
            for (int i = 0; i < 7; i++)
            {
                viewModel.CurrentCamera.Capture("Collage");
            }

            Assert.Empty(this.captures);
            Assert.True(viewModel.InCollageMode);
            Assert.Equal(7, viewModel.ShotCounter);
            Assert.True(viewModel.ShowShotCounter);

            // The eighth capture hands on all eight images in one capture. The ninth starts a new
            // collage, and FinishCollageCommand hands on its single image, giving counts 8 and 1
            // and resetting the counter.
            viewModel.CurrentCamera.Capture("Collage");
            viewModel.CurrentCamera.Capture("Collage");
            viewModel.FinishCollageCommand.Execute(null);

            Assert.Equal(new[] { 8, 1 }, this.captures.ConvertAll(c => c.Images.Count));
            Assert.All(this.captures, c => Assert.Equal("Collage", c.Source));
            Assert.False(viewModel.InCollageMode);
            Assert.Equal(0, viewModel.ShotCounter);
            Assert.False(viewModel.ShowShotCounter);
        }

        [Fact]
        public void FramesOfAMultipleCaptureCountShots()
        {
            var viewModel = this.Create();

            // The stub raises CaptureMultipleFrameSaved once per frame, so three frames count
            // three shots.
            viewModel.CurrentCamera.CaptureMultiple(3);

            Assert.Equal(3, viewModel.ShotCounter);
        }

        [Fact]
        public void CameraViewModel_NeedsACameraFactory()
        {
            Assert.Throws<ArgumentNullException>(() => new CameraViewModel(null));
        }
    }
}
