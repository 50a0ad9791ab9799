/*
 * Builds the camera page's view model through a type resolver and a view-model resolver, then
 * binds the model's FlashMode to the page's FlashText. It then drives the camera in a fixed order:
 * start, two flash toggles, one photo and three collage captures, finishing the collage, and
 * switching to the front camera. Each step writes state to the console.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.Research.VisionTools.Toolkit.Stubs;

namespace Microsoft.Research.VisionTools.Toolkit.Example
{
    /// <summary>
    /// The example app's camera page; its FlashText is bound to the view model's FlashMode.
    /// </summary>
    public class CameraView : Notifier
    {
        private string flashText;

        public string FlashText
        {
            get { return this.flashText; }
            set { this.SetProperty(ref this.flashText, value); }
        }
    }

    /// <summary>
    /// Plays the app's part: builds the camera page's view model, binds the page to it and uses the camera.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Trace.Listeners.Add(new ConsoleTraceListener());
            new Logger(new AggregateLogger(new DebugLogger()));
            // A context is set on the main thread before any view model is built, so
            // SynchronizationContext.Current is not null for code that reads it.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());

            var types = new TypeResolver();
            // The factory is registered before the view-model resolver is built from these types.
            types.RegisterType<ICameraFactory, StandInCameraFactory>(new StandInCameraFactory());
            var viewModels = new ViewModelResolver(types);
            viewModels.Register(typeof(CameraView), typeof(CameraViewModel));
            // The cast relies on the CameraView-to-CameraViewModel mapping registered just above.
            var viewModel = (CameraViewModel)viewModels.Resolve(typeof(CameraView));

            var view = new CameraView();
            var expression = new BindingParser().Parse("{Binding Source=FlashMode,Target=FlashText}");
            // The binding is made before Start and the toggles, so the later reads of
            // view.FlashText go through it.
            new BindingFactory().CreateBinding(expression, viewModel, view);
            viewModel.CameraCapture += (sender, e) =>
                Console.WriteLine("Delivered: source {0}, {1} image(s)", e.Source, e.Images.Count);

            // Wait blocks Main until the task ends, which keeps each step in order.
            viewModel.CurrentCamera.Start().Wait();
            Console.WriteLine("Camera started; flash: {0}", view.FlashText);
            for (int i = 0; i < 2; i++)
            {
                viewModel.ToggleFlashStateCommand.Execute(null);
                Console.WriteLine("Flash toggled: {0}", view.FlashText);
            }

            viewModel.CurrentCamera.Capture("Photo").Wait();
            for (int i = 0; i < 3; i++)
            {
                viewModel.CurrentCamera.Capture("Collage").Wait();
            }

            Console.WriteLine("Collage of {0} shots; finishing it", viewModel.ShotCounter);
            viewModel.FinishCollageCommand.Execute(null);

            // CanExecute is read after the switch, so the printed value reflects the front camera.
            viewModel.ToggleFrontFacingCommand.Execute(null);
            Console.WriteLine(
                "Switched to the front camera: {0}; flash can be toggled: {1}",
                viewModel.CurrentCamera is IFrontFacingCamera,
                viewModel.ToggleFlashStateCommand.CanExecute(null));
        }
    }
}
