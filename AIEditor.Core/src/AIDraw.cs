using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace AIEditor.Core
{
    /// <summary>
    /// Turns mouse events into visuals on one DrawingCanvas: down picks the tool, move redraws a
    /// square preview, up commits it. Grid lines are kept in VerticalLines and HorizontalLines.
    /// </summary>
    public class AIDraw
    {
        /*HOW THIS CLASS WORKS:
         *On mouse entry of the draw area we call the DrawBackground method to make a blank area
         *When the mouse moves we call DrawAnimation to simulate some drawing, and pass in the new mouse position
         *When the tool is selected (a call on mouse down), we call DrawCurrentTool, and pass in the starting mouse position
         *
         *
         * A Clean up method is called on mouse_up.  Some variables are maintained, so that we
         * can re-create our last drawn object
         */
        
        //Tools that are available for us to create elements with
        public enum DrawingTools { Square,Actor,Arrow}
        //Our current tool
        public DrawingTools CurrentTool = DrawingTools.Arrow;
        //Our drawing visual
        private DrawingVisual visual;
        //Our grid's visual, kept apart so that a resize removes the old grid only
        private DrawingVisual gridVisual;
        //Our last blank drawing visual (visual created on mouse_down used for getting the final image/dimension of our drawn shape)
        private Visual grabLastVisual;
        //Starting and Ending points of our mouse for the drawn object
        private Point fromMousePoint, toMousePoint;
        //Holds all of our lines
        public List<Point[]> VerticalLines;
        public List<Point[]> HorizontalLines;

        //drawing brush colors for the main screen
        private Brush drawingBrush = Brushes.AliceBlue;
        private Brush selectedDrawingBrush = Brushes.LightGoldenrodYellow;

        //Pens used for drawing our lines
        private Pen drawingPen = new Pen(Brushes.SteelBlue, 2);

        //Remember the settings for our current drawing
        private bool drawarrow = false, drawsquare = false, drawactor = false, cleanupFirstVisual = false;

        //Our DrawCanvas
        private DrawingCanvas drawScreen;


        /// <summary>
        /// CTOR: Passes in the drawing canvas that our tools will be placed on.  We can create multiple instances of this class if we wanted to have
        /// multiple drawing searfaces in our app.
        /// </summary>
        /// <param name="drawScreen">Drawing Surface we are going to work with</param>
        public AIDraw(DrawingCanvas drawScreen)
        {
            this.drawScreen = drawScreen;
            VerticalLines = new List<Point[]>();
            HorizontalLines = new List<Point[]>();
        }

        /// <summary>
        /// Draw our current tool 
        /// </summary>
        /// <param name="mousePosition">Position of the mouse when a mouse down event took place</param>
        public void DrawCurrentTool(Point mousePosition)
        {
            //Grab our mouse position and store it
            fromMousePoint = mousePosition;

            //draw the current tool that was selected from the toolbox
            switch(CurrentTool)
            {
                //Set our variables accordingly, so that our MouseMove method can simulate
                //a draw animation
                case DrawingTools.Arrow:
                    drawarrow = true;
                    drawsquare = false;
                    drawactor = false;
                    break;
                case DrawingTools.Square:
                    drawsquare = true;
                    drawactor = false;
                    drawarrow = false;
                    // With this flag set the canvas only reports its temporary visuals, so the
                    // grid and finished shapes are hidden until CleanUp clears it.
                    drawScreen.startTempVisual = true; //If we are going to be working with two visuals, we use this tempvisual flag
                    break;
                case DrawingTools.Actor:
                    drawactor = true;
                    drawsquare = false;
                    drawarrow = false;
                    // An actor is drawn and registered on mouse down, unlike a square, which is
                    // only registered in CleanUp.
                    DrawActor(); //Draw an actor since we only really need to draw once when we have selected this tool.
                    break;
            }
        }

        /// <summary>
        /// Draw our blank area as our background.
        /// </summary>
        public void DrawBackground()
        {
            //Create a new drawing visual
            gridVisual = new DrawingVisual();
            //The line lists hold the current grid only
            VerticalLines.Clear();
            HorizontalLines.Clear();

            //Store our background screen dimensions and some value containers
            int height = (int)drawScreen.RenderSize.Height / 10,
                width = (int)drawScreen.RenderSize.Width / 10,
                rWidth = (int)drawScreen.RenderSize.Width,
                rHeight = (int)drawScreen.RenderSize.Height;
            // cntBenchmark counts lines so every fifth line after the first is drawn in DarkKhaki;
            // lines sit 10 units apart.
            float cntHeight = 0, cntWidth = 0, cntBenchmark = 0;

            //Grab our Rendering Content from the visual
            using (DrawingContext dc = gridVisual.RenderOpen())
            {
                //Draw our dividing lines.  This serves as our "Grid" for our drawing canvas
                //The canvas is split into 10x10 sections which means our canvas is made up
                //of hundreds of little section for placing our items.
                //We do have a change in the line colors to show larger sections appearing
                for (int x = 0; x < height + 1; x++)
                {
                    // For a 305-high canvas, height is 30, so 31 horizontal lines are drawn at 0,
                    // 10, ... 300.
                    Point a, b;
                    Pen newDrawingPen;
                    if (cntBenchmark == 5)
                    {
                        a = new Point(0, cntHeight);
                        b = new Point(rWidth, cntHeight);
                        HorizontalLines.Add(new Point[2] { a, b });
                        newDrawingPen = new Pen(Brushes.DarkKhaki, 0.50);
                        dc.DrawLine(newDrawingPen, a, b);
                        cntBenchmark = 0;
                    }
                    else
                    {
                        a = new Point(0, cntHeight);
                        b = new Point(rWidth, cntHeight);
                        HorizontalLines.Add(new Point[2] { a, b });
                        newDrawingPen = new Pen(Brushes.Gray, 0.50);
                        dc.DrawLine(newDrawingPen, a, b);
                    }
                    cntBenchmark += 1;
                    cntHeight += 10;
                }
                // Resetting here makes the vertical lines start their own fifth-line pattern from
                // the left edge.
                cntBenchmark = 0;
                for (int x = 0; x < width + 1; x++)
                {
                    Point a, b;
                    Pen newDrawingPen;
                    if (cntBenchmark == 5)
                    {
                        a = new Point(cntWidth, rHeight);
                        b = new Point(cntWidth, 0);
                        VerticalLines.Add(new Point[2] { a, b });
                        newDrawingPen = new Pen(Brushes.DarkKhaki, 0.50);
                        dc.DrawLine(newDrawingPen, a, b);
                        cntBenchmark = 0;
                    }
                    else
                    {
                        a = new Point(cntWidth, rHeight);
                        b = new Point(cntWidth, 0);
                        VerticalLines.Add(new Point[2] { a, b });
                        newDrawingPen = new Pen(Brushes.Gray, 0.50);
                        dc.DrawLine(newDrawingPen, a, b);
                    }
                    cntBenchmark += 1;
                    cntWidth += 10;
                }
            }
            //Add our drawing visual to our DrawingCanvas, so that it is displayed;
            drawScreen.AddVisual(gridVisual, false);
            
        }
        /// <summary>
        /// Cleanup creation of whatever item was created.  This removes the temp visuals that were created
        /// during creation of an item, and created a "new" visual of what the item was "suppose" to be.
        /// </summary>
        public void CleanUp()
        {
            // Resetting this makes the next preview skip deleting a visual that has already been
            // committed.
            bool shapeDrawn = cleanupFirstVisual; //false when the mouse was not moved since mouse down
            cleanupFirstVisual = false; //Since our item has been created, we need to reset a flag which holds the count of how many times something has been created
            string key;        
            if (drawsquare)
            {
                drawsquare = false; //no longer currently drawing a square
                drawScreen.startTempVisual = false; //since we are no longer using temp visuals, lets makea  flag for that
                if (!shapeDrawn) return; //a click without a drag draws no square, so there is nothing to commit
                drawScreen.DeleteVisual(visual, true); //delete our current temp visual out of the drawscreen
                drawScreen.AddVisual(grabLastVisual, false); //Add the image to our drawn canvas to make it look like we drew it
                // The key uses the current global count, which includes imports and earlier
                // variables, so numbers are not consecutive per shape; a key already present would
                // make Add throw.
                key = "Square" + AIEngine.ScriptEngine.Globals.Count.ToString(); //get our size the boxes
                // The committed square goes to the permanent list, which is displayed once
                // startTempVisual is false.
                AIEngine.ScriptEngine.Globals.Add(key, new AIObject(key, (DrawingVisual)grabLastVisual, fromMousePoint, toMousePoint)); //Create our AIObject for wrapping our Box
                CurrentTool = DrawingTools.Arrow; //After drawing store our current tool back to the arrow, so we don't keep drawing boxes
            }
            if (drawactor)
            {
                drawactor = false; //Stop drawing our actor
                drawScreen.startTempVisual = false; //no longer uding temp visual flags
                drawScreen.DeleteVisual(visual, true); //No longer use our temp visual
                drawScreen.AddVisual(grabLastVisual, false); //Add our completed final draw
                CurrentTool = DrawingTools.Arrow; //Reset our drawing tool back to our arrow
            }
        }
        /// <summary>
        /// Since actors are only are single point item, we dont need 2 points.  We only need 1 since the draw is a marker that our character will sit on top of
        /// later in the application.
        /// </summary>
        public void DrawActor()
        {
            //If currently forming a visual we need to delete it.  if we still have an active visual
            if (cleanupFirstVisual) drawScreen.DeleteVisual(visual, true);
            //Get our new visual to draw on
            visual = new DrawingVisual();
            //open our dc
            using (DrawingContext dc = visual.RenderOpen())
            {
                //Draw our Ellipse
                dc.DrawEllipse(drawingBrush, drawingPen, fromMousePoint, 4, 4);
            }

            //Add our visual to our canvas
            drawScreen.AddVisual(visual, true);
            // The key is built from the global count before the add, so two actors in a row get
            // different numbers.
            string key = "Actor" + AIEngine.ScriptEngine.Globals.Count.ToString();//Get our size of the box
            //Add our AIActor to the screen so that we can form a logic tree around it in our app
            AIEngine.ScriptEngine.Globals.Add(key, new AIActor(key, fromMousePoint, visual));           
            ((AIActor)AIEngine.ScriptEngine.Globals[key]).AddTreeItem();
            //If we havent' created any other even afterwards, we need to set our first visual flag to know that we created our previous items
            if (!cleanupFirstVisual) cleanupFirstVisual = true;
            //Store our last visual, so we can remove it later
            grabLastVisual = visual;
        }
        /// <summary>
        /// Method for drawing boxes
        /// </summary>
        /// <param name="ToPoint">Position of our mouse in the final drop point</param>
        public void DrawSquare(Point ToPoint)
        {
           
            //if already drawing something, we need to delete it so that we can make the box bigger as we drag
            //the mouse
            if (cleanupFirstVisual) drawScreen.DeleteVisual(visual, true);
            //Create a new temporary visual
            visual = new DrawingVisual();
            // The rectangle comes from the two points, so dragging up or left from the start point
            // still gives a positive size.
            using (DrawingContext dc = visual.RenderOpen())
            {
                //Draw our square
                dc.DrawRectangle(drawingBrush, drawingPen, new Rect(fromMousePoint, ToPoint));
            }
            //Add our visual to our canvas
            drawScreen.AddVisual(visual, true);
            //store our current visual, so that we can clean it up later
            grabLastVisual = visual;
            //If our clean up flag is set to false, we have to set it to true,
            //otherwise our CleanUp method will try to delete a visual that was never created
            if (!cleanupFirstVisual) cleanupFirstVisual = true;
            
            //Store our ending point of the box
            toMousePoint = ToPoint;

        }
        /// <summary>
        /// Called when the mouse moves inside of our drawing canvas.  This animates the drawing so that it looks like
        /// it is being drawn in real time
        /// </summary>
        /// <param name="MousePosition">Current position of the mouse</param>
        public void DrawAnimation(Point MousePosition)
        {
            //animates constant drawing of whatever tool we are drawing.
            if (drawsquare) DrawSquare(MousePosition);
        }
        /// <summary>
        /// Cancel our current drawing tool.  This just deletes our current visual
        /// </summary>
        public void CancelDrawing()
        {
            // Temporary deletion clears the whole temp list, not only this visual.
            drawScreen.DeleteVisual(visual, true);
        }
        /// <summary>
        /// When our screen resizes we need to update our screen dimensions and wipe out the old one.
        /// </summary>
        public void DrawResizedBackground()
        {           
            // The old grid visual must be removed first, or the new one would stack on top of it
            // on every resize; the shapes' visuals stay.
            drawScreen.DeleteVisual(gridVisual, false);
            DrawBackground();
        }
    }
}
