using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AIEditor.Core
{
    /// <summary>
    /// Wraps a drawn box for scripts; changing brush, pen or either corner redraws the shared
    /// visual in place.
    /// </summary>
    public class AIObject
    {
        private string objectName;
        private Point objectFromPosition;
        private Point objectToPosition;
        private Brush objectBrush = Brushes.AliceBlue;
        private Pen objectPen = new Pen(Brushes.SteelBlue, 2);
        private DrawingVisual objectVisual;

        public Brush ObjectBrush
        {
            get
            {
                return objectBrush;
            }
            set
            {
                objectBrush = value;
                // RedrawSquare fills the box with the new brush.
                RedrawSquare();
            }
        }
        public Pen ObjectPen
        {
            get
            {
                return objectPen;
            }
            set
            {
                objectPen = value;
                RedrawSquare();
            }
        }
        public string ObjectName
        {
            get
            {
                return objectName;
            }
            set
            {
                objectName = value;
            }
        }

        public Point ObjectFromPosition
        {
            get
            {
                return objectFromPosition;
            }
            set
            {
                objectFromPosition = value;
                RedrawSquare();
            }
        }


        public Point ObjectToPosition
        {
            get
            {
                return objectToPosition;
            }
            set
            {
                objectToPosition = value;
                RedrawSquare();
            }
        }


        public DrawingVisual ObjectVisual
        {
            get
            {
                return objectVisual;
            }
            set
            {
                objectVisual = value;
            }
        }
        /// <summary>
        /// AIObject class wrapper.  This serves as a visual and script object wrapper for drawn items on the screen like boxes.
        /// </summary>
        /// <param name="objectName">Name of the object we are creating</param>
        /// <param name="objectVisual">The drawing visual which was added to our DrawCanvas</param>
        /// <param name="objectFromPosition">First drawn position. used for redraw purposes</param>
        /// <param name="objectToPosition">Ending position of the item so we know how big the item was. Used for redraw and size information</param>
        public AIObject(string objectName, DrawingVisual objectVisual,Point objectFromPosition,Point objectToPosition)
        {
            this.objectName = objectName;
            this.objectVisual = objectVisual;
            this.objectFromPosition = objectFromPosition;
            this.objectToPosition = objectToPosition;
            // Adds the name under the third child of the tree's first root item, so that tree
            // shape must exist before any box is created.
            AddTreeItem();

        }
        /// <summary>
        /// When an AIObject is created we update our TreeView with the current name, since
        /// we are keeping track of the objects.
        /// </summary>
        private void AddTreeItem()
        {
            ((TreeViewItem)((TreeViewItem)AIEngine.SceneTree.Items[0]).Items[2]).Items.Add(objectName);
        }
        /// <summary>
        /// We can redraw our square in case our object properties change
        /// </summary>
        private void RedrawSquare()
        {
            // RenderOpen replaces the visual's old content, so the box is drawn afresh rather than
            // added on top.
            using (DrawingContext dc = objectVisual.RenderOpen())
            {
                dc.DrawRectangle(objectBrush, objectPen, new Rect(objectFromPosition, objectToPosition));
            }
        }
    }
}
