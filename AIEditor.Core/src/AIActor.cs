/*
 * Wraps an actor marker placed with the Actor tool: its name, its point, the DrawingVisual that
 * shows it, and its Script and Path combo boxes and objective. Setting ActorPosition redraws the
 * marker into that same visual. AddTreeItem adds the actor to the scene tree with a Script combo
 * box listing the known script files. AIEngine.AddScriptFilename later appends new files to
 * ActorScript, so AddTreeItem must run first, as AIDraw.DrawActor does right after creating the
 * actor.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace AIEditor.Core
{
    public class AIActor
    {
        private string actorName;
        private Point actorPosition;
        private DrawingVisual actorVisual;
        private ComboBox actorPath;
        private AIObject actorObjective;
        private ComboBox actorScript;
        private Brush drawingBrush = Brushes.AliceBlue;
        private Brush selectedDrawingBrush = Brushes.LightGoldenrodYellow;
        /// <summary>
        /// Same brush, pen and radius as AIDraw.DrawActor, so a redrawn marker looks like the first
        /// one.
        /// </summary>
        private Pen drawingPen = new Pen(Brushes.SteelBlue, 2);
        private Size squareSize = new Size(30, 30);

        public string ActorName
        {
            get
            {
                return actorName;
            }
            set
            {
                actorName = value;
            }
        }

        public Point ActorPosition
        {
            get
            {
                return actorPosition;
            }
            set
            {
                actorPosition = value;
                // RenderOpen replaces the visual's earlier content, so the marker moves rather
                // than being duplicated.
                using (DrawingContext dc = actorVisual.RenderOpen())
                {
                    dc.DrawEllipse(drawingBrush, drawingPen, value, 4, 4);
                }
            }
        }

        public DrawingVisual ActorVisual
        {
            get
            {
                return actorVisual;
            }
            set
            {
                actorVisual = value;
            }
        }

        public ComboBox ActorPath
        {
            get
            {
                return actorPath;
            }
            set
            {
                actorPath = value;
            }
        }

        public AIObject ActorObjective
        {
            get
            {
                return actorObjective;
            }
            set
            {
                actorObjective = value;
            }
        }
        public ComboBox ActorScript
        {
            get
            {
                return actorScript;
            }
            set
            {
                actorScript = value;
            }
        }
        public AIActor(string actorName, Point actorPosition, DrawingVisual actorVisual)
        {
            this.actorName = actorName;
            // The field is set directly, so nothing is drawn here; AIDraw.DrawActor has already
            // drawn the ellipse into actorVisual.
            this.actorPosition = actorPosition;
            this.actorVisual = actorVisual;
        }
        /// <summary>
        /// Add TreeItem for the scene tree which will have some extras such as Script, Path, and Objective as
        /// content inside the TreeItem entry.
        /// </summary>
        public void AddTreeItem()
        {
            TreeViewItem tvi = new TreeViewItem();
            tvi.IsExpanded = true;
            tvi.Header = actorName;
            TreeViewItem tviScript = new TreeViewItem();
            tviScript.IsExpanded = true;
            tviScript.Header = "Script";
            actorScript = new ComboBox();
            // Files imported later are added to this combo box by AIEngine.AddScriptFilename.
            foreach (string key in AIEngine.ScriptFiles.Keys)
            {
                actorScript.Items.Add(key);
            }
            tviScript.Items.Add(actorScript);
            // The tree's first root item holds the actors under its second child (objects go under
            // the third); Add returns the new item's index, which the next line uses to find tvi
            // again.
            int characterIndex = ((TreeViewItem)((TreeViewItem)AIEngine.SceneTree.Items[0]).Items[1]).Items.Add(tvi);
            ((TreeViewItem)((TreeViewItem)((TreeViewItem)AIEngine.SceneTree.Items[0]).Items[1]).Items[characterIndex]).Items.Add(tviScript);
        }
    }
}
