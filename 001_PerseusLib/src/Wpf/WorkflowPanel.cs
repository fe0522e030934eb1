/*
 * Draws the main window's workflow model on a scrollable WinForms panel and turns mouse and key
 * input into changes of the model's selection and node positions. Nothing is drawn until
 * MainWindow is set, and the paint, mouse-down, mouse-move, double-click and key handlers return
 * early before then. Input points pass through ToModel and painting is shifted by the scroll
 * position, so the model only ever sees workflow coordinates. Two nullable points hold the gesture
 * in progress: dragStart while nodes are moved, and bandStart while a selection rectangle is
 * drawn. OnMouseUp ends both.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PerseusLib.Workflow;

namespace PerseusLib.Wpf
{
    /// <summary>
    /// The workflow editor of the main window: draws the nodes and edges of the window's workflow
    /// model, selects nodes by click (with Ctrl to add or remove one) and by dragging a rectangle,
    /// moves the selected nodes by dragging them or with the arrow keys, selects all with Ctrl+A
    /// and opens the properties of a node on a double click.
    /// </summary>
    public class WorkflowPanel : ScrollableControl
    {
        /// <summary>
        /// Radius in pixels of the dot drawn at each input and output port.
        /// </summary>
        private const int portRadius = 3;
        /// <summary>
        /// Pixels passed to the model's move calls for each arrow key press.
        /// </summary>
        private const int arrowStep = 10;
        private PerseusMainWindow mainWindow;
        private Point? dragStart;
        private Point? bandStart;
        private Point bandEnd;

        public WorkflowPanel()
        {
            // Every drag step invalidates the whole panel, so double buffering keeps the redraws
            // from flickering.
            DoubleBuffered = true;
            // Scroll bars appear once AutoScrollMinSize, taken from the model's width and height,
            // exceeds the client area.
            AutoScroll = true;
            BackColor = Color.White;
            SuspendLayout();
        }

        public PerseusMainWindow MainWindow
        {
            set
            {
                mainWindow = value;
                // The model may grow from an activity's thread; the scroll size is set on the
                // panel's own thread.
                Model.SizeChanged += () =>
                {
                    // BeginInvoke needs a window handle. Before the handle exists, OnHandleCreated
                    // sets the size instead.
                    if (IsHandleCreated)
                    {
                        BeginInvoke(new Action(UpdateScrollSize));
                    }
                };
                // Applies the model's current size now; later changes arrive through SizeChanged.
                UpdateScrollSize();
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The setter may have run before the handle existed, so the scroll size is brought up
            // to date here.
            if (mainWindow != null)
            {
                UpdateScrollSize();
            }
        }

        /// <summary>
        /// Dereferences mainWindow, so it is only safe to call after the null checks the handlers
        /// make.
        /// </summary>
        private PerseusWorkflowModel Model => mainWindow.workflowModel;

        private void UpdateScrollSize()
        {
            AutoScrollMinSize = new Size(Model.width, Model.height);
        }

        /// <summary>
        /// A point on the control in the coordinates of the workflow.
        /// </summary>
        private Point ToModel(Point p)
        {
            // AutoScrollPosition is zero or negative, so subtracting it adds the scrolled
            // distance. For example, scrolled 50 to the right gives X = -50, and a click at X 10
            // maps to model X 60.
            return new Point(p.X - AutoScrollPosition.X, p.Y - AutoScrollPosition.Y);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (mainWindow == null)
            {
                return;
            }
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Shifting the drawing by the same negative offset lets everything below draw in model
            // coordinates.
            g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            // Edges are drawn before nodes so the node boxes cover the line ends.
            foreach (WorkflowEdge edge in Model.edges)
            {
                if (edge.fromNode == null || edge.toNode == null)
                {
                    continue;
                }
                g.DrawLine(Pens.Gray, edge.fromNode.GetOutputPosX(edge.fromOutputIndex), edge.fromNode.GetOutputPosY(edge.fromOutputIndex),
                    edge.toNode.GetInputPosX(edge.toInputIndex), edge.toNode.GetInputPosY(edge.toInputIndex));
            }
            foreach (WorkflowNode node in Model.nodes)
            {
                DrawNode(g, node, Model.selectedNodes.Contains(node));
            }
            // The band is drawn last, on top of the nodes.
            if (bandStart.HasValue)
            {
                using (var pen = new Pen(Color.Black) { DashStyle = DashStyle.Dash })
                {
                    g.DrawRectangle(pen, GetBand());
                }
            }
        }

        private void DrawNode(Graphics g, WorkflowNode node, bool selected)
        {
            var rect = new Rectangle(node.x, node.y, node.Width, node.Height);
            using (var fill = new SolidBrush(node.FillColor))
            {
                g.FillRectangle(fill, rect);
            }
            var activity = node as ActivityNode;
            var dataNode = node as DataNode;
            // A running activity has a dashed border, one not started yet a grey name.
            using (var line = new Pen(node.LineColor, selected ? 3 : 1))
            {
                if (activity != null && activity.status == ActivityNodeStatus.Running)
                {
                    line.DashStyle = DashStyle.Dash;
                }
                g.DrawRectangle(line, rect);
            }
            // The name starts 2 pixels in from the node's left edge, or 18 further when an icon
            // occupies the left of the top row.
            int textX = node.x + 2;
            if (node.icon != null)
            {
                g.DrawImage(node.icon, node.x + 1, node.y + 1, 17, 17);
                textX += 18;
            }
            string text = dataNode != null ? dataNode.DisplayName : node.name;
            Brush textBrush = activity != null && activity.status == ActivityNodeStatus.NotStarted ? Brushes.Gray : Brushes.Black;
            // The name is laid out within the node's remaining width right of textX and a
            // 17-pixel-high strip of the top row.
            g.DrawString(text, Font, textBrush, new RectangleF(textX, node.y + 2, node.x + node.Width - textX, 17));
            if (dataNode != null && dataNode.HasAnalysis)
            {
                // The lower half has one slot per analysis, right of the table's own slot.
                int slot = node.Width / (dataNode.AnalysisCount + 1);
                // For example, with Width 120 and two analyses, slot is 40. The analyses occupy
                // x+40 and x+80, leaving x to x+40 for the table.
                for (int i = 0; i < dataNode.AnalysisCount; i++)
                {
                    var slotRect = new Rectangle(node.x + (i + 1) * slot, node.y + 19, slot, 19);
                    // selectedComponent counts the table as 0, so analysis i is component i+1. Its
                    // slot is shaded only while the node is selected.
                    if (selected && dataNode.selectedComponent == i + 1)
                    {
                        g.FillRectangle(Brushes.LightGray, slotRect);
                    }
                    if (dataNode.analysisImages[i] != null)
                    {
                        g.DrawImage(dataNode.analysisImages[i], slotRect.X + 1, slotRect.Y + 1, 17, 17);
                    }
                    g.DrawRectangle(Pens.Gray, slotRect);
                }
            }
            // Ports are drawn after the border so their dots sit on top of it.
            for (int i = 0; i < node.InputCount; i++)
            {
                DrawPort(g, node.GetInputPosX(i), node.GetInputPosY(i));
            }
            for (int i = 0; i < node.OutputCount; i++)
            {
                DrawPort(g, node.GetOutputPosX(i), node.GetOutputPosY(i));
            }
        }

        private static void DrawPort(Graphics g, int x, int y)
        {
            g.FillEllipse(Brushes.DimGray, x - portRadius, y - portRadius, 2 * portRadius, 2 * portRadius);
        }

        private Rectangle GetBand()
        {
            Point a = bandStart.Value;
            // Min and Abs give a positive width and height even when the band is dragged up or to
            // the left.
            return new Rectangle(Math.Min(a.X, bandEnd.X), Math.Min(a.Y, bandEnd.Y), Math.Abs(a.X - bandEnd.X), Math.Abs(a.Y - bandEnd.Y));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Taking focus lets arrow keys and Ctrl+A reach OnKeyDown after a click.
            Focus();
            if (mainWindow == null || e.Button != MouseButtons.Left)
            {
                return;
            }
            Point p = ToModel(e.Location);
            WorkflowNode node = Model.GetNodeAtPos(p.X, p.Y);
            bool control = (ModifierKeys & Keys.Control) == Keys.Control;
            // A press on empty space starts a band. Without Ctrl the selection is cleared first;
            // with Ctrl the band adds to the existing selection.
            if (node == null)
            {
                if (!control)
                {
                    Model.selectedNodes.Clear();
                }
                bandStart = p;
                bandEnd = p;
            }
            else
            {
                // A Ctrl-click on a selected node only deselects it and starts no drag.
                if (control && Model.selectedNodes.Contains(node))
                {
                    Model.selectedNodes.Remove(node);
                }
                else
                {
                    // A plain press on a node that is already selected keeps the whole selection,
                    // so every selected node moves with the drag. A press on an unselected node
                    // replaces the selection.
                    if (!control && !Model.selectedNodes.Contains(node))
                    {
                        Model.selectedNodes.Clear();
                    }
                    Model.selectedNodes.Add(node);
                    dragStart = p;
                }
                var dataNode = node as DataNode;
                // Passes the clicked data node's selected component, or 0 for any other kind of
                // node.
                Model.FireSelectionChange(true, dataNode != null ? dataNode.selectedComponent : 0);
            }
            Invalidate(true);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mainWindow == null)
            {
                return;
            }
            Point p = ToModel(e.Location);
            if (dragStart.HasValue)
            {
                // Shifts by the distance since the previous event, then moves dragStart up to the
                // mouse. For example, from (100,100) to (105,98) shifts by (5,-2).
                Model.ShiftSelectedNodes(p.X - dragStart.Value.X, p.Y - dragStart.Value.Y);
                dragStart = p;
                Invalidate(true);
            }
            else if (bandStart.HasValue)
            {
                bandEnd = p;
                Invalidate(true);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (bandStart.HasValue)
            {
                Rectangle band = GetBand();
                // Nodes the band touches are added to whatever is already selected; whether Ctrl
                // was held at the press decided if the selection had been cleared.
                foreach (WorkflowNode node in Model.GetIntersectingNodes(band.X, band.Y, band.Width, band.Height))
                {
                    Model.selectedNodes.Add(node);
                }
                Model.FireSelectionChange(false, 0);
            }
            // Any button release ends both kinds of gesture.
            dragStart = null;
            bandStart = null;
            Invalidate(true);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // The second press of the double click has set dragStart. Clearing it keeps later
            // mouse moves from dragging the node.
            dragStart = null;
            if (mainWindow == null)
            {
                return;
            }
            Point p = ToModel(e.Location);
            WorkflowNode node = Model.GetNodeAtPos(p.X, p.Y);
            if (node != null)
            {
                ShowProperties(node);
            }
        }

        /// <summary>
        /// Edits a node's colours and, for a data node, the description that may stand in for its
        /// name; the data's tab follows the change.
        /// </summary>
        private void ShowProperties(WorkflowNode node)
        {
            var dataNode = node as DataNode;
            var window = new PropertiesWindow
            {
                Owner = mainWindow,
                FillColor = node.FillColor,
                LineColor = node.LineColor,
                Description = dataNode != null ? dataNode.description ?? "" : "",
                ShowDescription = dataNode != null && dataNode.showDescription
            };
            // ShowDialog returns a nullable bool. Anything but true leaves the node unchanged.
            if (window.ShowDialog() != true)
            {
                return;
            }
            node.FillColor = window.FillColor;
            node.LineColor = window.LineColor;
            if (dataNode != null)
            {
                dataNode.description = window.Description;
                dataNode.showDescription = window.ShowDescription;
                // The tab header is rebuilt from the display name, with the fill colour copied
                // channel by channel, alpha included, into a WPF brush.
                System.Windows.Controls.TabItem tab = mainWindow.GetTabItem(dataNode.DataType, dataNode.id);
                if (tab != null)
                {
                    Color c = node.FillColor;
                    tab.Header = new System.Windows.Controls.TextBlock
                    {
                        Text = dataNode.DisplayName,
                        Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B))
                    };
                }
            }
            Invalidate(true);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            // WinForms normally uses arrow keys for focus navigation. Marking them as input keys
            // delivers them to OnKeyDown instead.
            return key == Keys.Up || key == Keys.Down || key == Keys.Left || key == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (mainWindow == null)
            {
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Up:
                    Model.MoveUp(arrowStep);
                    break;
                case Keys.Down:
                    Model.MoveDown(arrowStep);
                    break;
                case Keys.Left:
                    Model.MoveLeft(arrowStep);
                    break;
                case Keys.Right:
                    Model.MoveRight(arrowStep);
                    break;
                case Keys.A:
                    // A pressed without Ctrl returns before the repaint, as other unhandled keys
                    // do.
                    if (!e.Control)
                    {
                        return;
                    }
                    Model.SelectAllNodes();
                    Model.FireSelectionChange(false, 0);
                    break;
                default:
                    return;
            }
            Invalidate(true);
        }
    }
}
