using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;

namespace AIEditor.Core
{
    /// <summary>
    /// The canvas that would server as our drawing container.  In this class we set some custom code for
    /// managing drawings.
    /// </summary>
    public class DrawingCanvas : Canvas
    {
        /// <summary>
        /// Our list of "visual" drawings
        /// </summary>
        private List<Visual> visuals = new List<Visual>();
        /// <summary>
        /// List used for drawings that are temporary in nature.  Some drawings are drawn multiple times before a final drawing
        /// is was created for example a square.
        /// We use this flag "startTempVisuals to indicate that we have two visuals that currently exist.  Again this is for visuals that
        /// will be overwritten multiple times before a final image is drawn.
        /// </summary>
        private List<Visual> tempvisuals = new List<Visual>();
        /// <summary>
        /// Decides which list the canvas reports to WPF; only one list is displayed at a time.
        /// </summary>
        public bool startTempVisual = false; //flag indicating if we have a temp visual this is used for some special cases for example a square

       /// <summary>
        /// Our visual count.  We have to override this so that the rendering class knows how many visuals this canvas supports, because drawing visuals
       /// are different then controls
        /// </summary>
        protected override int VisualChildrenCount
        {
            get
            {
                // Children counted here must match what GetVisualChild returns for the same flag,
                // or indexes would go out of range.
                if (!startTempVisual)
                {
                    return visuals.Count;
                }
                else
                {
                    return tempvisuals.Count;
                }                
            }
        }
        /// <summary>
        /// Overridden method that we need for our visual rendereing to tell us what visual to draw at a given index.
        /// </summary>
        /// <param name="index">index of the location of our visual</param>
        /// <returns></returns>
        protected override Visual GetVisualChild(int index)
        {
            if (!startTempVisual)
            {
                return visuals[index];
            }
            else
            {
                return tempvisuals[index];
            }
        }
        /// <summary>
        /// Adds a visual to the current canvas
        /// </summary>
        /// <param name="visual">The visual we are adding.  This is the drawing that we want to display</param>
        /// <param name="tempVisual">This flag indicates if the visual is a temporary visual or a "final" rendering</param>
        public void AddVisual(Visual visual, bool tempVisual)
        {
            if (tempVisual)
            {
                tempvisuals.Add(visual);
            }
            else
            {                
                visuals.Add(visual);                
            }
            this.AddVisualChild(visual);
            this.AddLogicalChild(visual);
        }
        /// <summary>
        /// Deletes a visual from our canvas
        /// </summary>
        /// <param name="visual">The visual to delete</param>
        /// <param name="tempVisual">flag indicating if its a temp visual or permanent</param>
        public void DeleteVisual(Visual visual, bool tempVisual)
        {

            if (tempVisual)
            {
                // Clearing the whole list relies on at most one temporary visual being drawn at a
                // time.
                tempvisuals.Clear();
            }
            else
            {
                visuals.Remove(visual);               
            }
            
            // Every visual must also be detached from the visual and logical tree, or it would
            // still be parented to the canvas.
            this.RemoveVisualChild(visual);
            this.RemoveLogicalChild(visual);
        }
    }
}
