using System;
using System.Collections.Generic;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Event arguments associated with the CaptureCompleted event.
    /// </summary>
    public class CaptureEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the images associated with this event.
        /// </summary>
        /// <value>The images associated with this event.</value>
        public List<IImageHandle> Images { get; private set; }
        /// <summary>
        /// Gets a path uniquely identifying the source of this event
        /// </summary>
        public string Source { get; private set; }

        /// <summary>
        /// Initializes a new instance of the CaptureEventArgs class.
        /// </summary>
        /// <param name="images">The images associated with this event.</param>
        /// <param name="source">The source of this event.</param>
        public CaptureEventArgs(List<IImageHandle> images, string source)
        {
            // An empty image list is accepted; only null is rejected.
            if (images == null)
                throw new ArgumentNullException("images");

            Images = images;

            // A source that is only whitespace is rejected too. It raises ArgumentNullException
            // just as null does.
            if (String.IsNullOrWhiteSpace(source))
                throw new ArgumentNullException("source");

            Source = source;
        }
    }
}
