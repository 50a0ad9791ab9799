/*
 * Event data for a focus request, either with no particular point or at a given point.
 */
using System;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs()
        {
            IsPointFocus = false;
            FocusPointX = 0;
            FocusPointY = 0;
        }

        /// <summary>
        /// IsPointFocus lets handlers tell these coordinates apart from the zeros the other
        /// constructor sets.
        /// </summary>
        public FocusEventArgs(int x, int y)
        {
            IsPointFocus = true;
            FocusPointX = x;
            FocusPointY = y;
        }

        public bool IsPointFocus { get; private set; }
        public int FocusPointX { get; private set; }
        public int FocusPointY { get; private set; }
    }
}
