/*
 * Hosts the main ribbon window: it builds one ribbon tab per data kind from the active plugins,
 * shows one tab per data set, and keeps both in step with the workflow graph in workflowModel.
 * Each ribbon click takes the same path: read the active tab's data, collect parameters in a
 * dialog, add a node to workflowModel, redraw workflowPanel, then start the node with
 * ThreadControl.Run. Callbacks from running nodes come back through Dispatcher.Invoke into
 * AddNewData, SetStatusString, SetProgress or ShowMessage, so new tabs and status updates are made
 * on the UI thread. Selection runs both ways: workflow selection reaches WorkflowSelectionChanged,
 * which fills the properties grid and activates the matching tab, while tab selection reaches
 * SelectFromData, which updates the model. Sessions are stored with BinaryFormatter as a
 * SessionInfo holding the static serial counters of the seven data classes, one DataInfo per tab
 * and the workflow graph; FillSessionInfo restores all three and rebuilds the tabs.
 */
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusApi.Utils;
using PerseusLib.Api.NetworkApi;
using PerseusLib.Api.SequenceApi;
using PerseusLib.Api.StructureApi;
using BaseLib.Api;
using BaseLib.Forms.Base;
using BaseLib.Param;
using BaseLib.Parse;
using BaseLib.Query;
using BaseLib.Util;
using BaseLib.Wpf;
using Microsoft.Windows.Controls.Ribbon;
using Microsoft.Win32;
using PerseusLib.Api.ImageApi;
using PerseusLib.Api.MovieApi;
using PerseusLib.Data;
using PerseusLib.Data.Document;
using PerseusLib.Data.Imaging;
using PerseusLib.Data.Matrix;
using PerseusLib.Data.Network;
using PerseusLib.Data.Movie;
using PerseusLib.Data.Sequence;
using PerseusLib.Data.Structure;
using PerseusLib.Workflow;
using Utils;
using Utils.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MessageBox = System.Windows.MessageBox;
using DataFormats = System.Windows.DataFormats;
using DragEventArgs = System.Windows.DragEventArgs;
using Application = System.Windows.Application;
using ProgressBar = System.Windows.Controls.ProgressBar;
using TreeView = System.Windows.Controls.TreeView;

namespace PerseusLib.Wpf
{
    public partial class PerseusMainWindow : RibbonWindow
    {
        /// <summary>
        /// Height of every ribbon item built here, and also the width of each quick-launch button
        /// and of each column in a button row, so buttons come out as 20 by 20 squares.
        /// </summary>
        private const int ribbonItemHeight = 20;
        /// <summary>
        /// Width of the submenu buttons and of each button-row grid; 100 / 20 = 5, which is why
        /// Split cuts rows at five buttons.
        /// </summary>
        private const int ribbonMenuWidth = 100;
        /// <summary>
        /// Shared settings object handed to every workflow node and ProcessInfo started from this
        /// window.
        /// </summary>
        private readonly Settings settings = new Settings();
        /// <summary>
        /// Graph of activity and data nodes; every ribbon action adds a node here and its
        /// SelectionChanged event drives the properties grid.
        /// </summary>
        public PerseusWorkflowModel workflowModel = new PerseusWorkflowModel();
        /// <summary>
        /// WinForms panel that draws workflowModel; it doesn't watch the model, so each change is
        /// followed by Invalidate(true) to repaint it.
        /// </summary>
        private readonly WorkflowPanel workflowPanel;

        /// <summary>
        /// Created on first use and then reused; while it is visible, ActivateDataForm pushes the
        /// selected data node into it.
        /// </summary>
        private MultiProcessingInputWindow multiProcessingWindow;

        /// <summary>
        /// Session name without extension, used in the window title, as the default name in Save
        /// As, and with ".sps" appended by Save.
        /// </summary>
        private string fileName = "Session1";
        /// <summary>
        /// Null until Save As or Open succeed; Save falls back to Save As as long as this is not an
        /// existing directory.
        /// </summary>
        private string folderPath;

        /// <summary>
        /// Created once and reused for every selected activity or analysis result; only its Init
        /// arguments change.
        /// </summary>
        private readonly ActivityPropertiesControl activityPropertiesControl;
        /// <summary>
        /// Created once and reused for every selected data node.
        /// </summary>
        private readonly DataPropertiesControl dataPropertiesControl;

        /// <summary>
        /// Chains to the main constructor with null, so Init loads no files.
        /// </summary>
        public PerseusMainWindow() : this(null)
        {
        }
        
        /// <summary>
        /// Order matters here: InitializeComponent must run first so the named XAML elements exist,
        /// and Init runs last because it builds the ribbon and may load files that need the model,
        /// panel and handlers already in place.
        /// </summary>
        public PerseusMainWindow(IEnumerable<string> inFiles)
        {
            InitializeComponent();
            activityPropertiesControl = new ActivityPropertiesControl();
            dataPropertiesControl = new DataPropertiesControl();
            // The panel keeps a reference back to this window through MainWindow.
            workflowPanel = new WorkflowPanel {Dock = System.Windows.Forms.DockStyle.Fill, MainWindow = this};

            RelayoutImage.Source = WpfUtils.LoadBitmap(Properties.Resources.relayoutButton_Image);
            CancelImage.Source = WpfUtils.LoadBitmap(Properties.Resources.cancelButton_Image);
            RemoveNodesImage.Source = WpfUtils.LoadBitmap(Properties.Resources.removeNodesButton_Image);
            DownstreamSelectionImage.Source = WpfUtils.LoadBitmap(Properties.Resources.downstreamSelectionButton_Image);
            UpstreamSelectionImage.Source = WpfUtils.LoadBitmap(Properties.Resources.upstreamSelectionButton_Image);
            ExportGraphicsImage.Source = WpfUtils.LoadBitmap(Properties.Resources.exportGraphicsButton_Image);
            HelpImage.Source = WpfUtils.GetHelpBitmap();
            MinMaxRibbonImage.Source = WpfUtils.GetMinMaxRibbonBitmap();
            HelpMenuItem.ImageSource = WpfUtils.GetHelpBitmap();
            SaveMenuItem.ImageSource = WpfUtils.GetSaveBitmap();
            SaveAsMenuItem.ImageSource = WpfUtils.GetSaveAsBitmap();
            SaveAsPdfMenuItem.ImageSource = WpfUtils.GetPdfBitmap();
            AnnotationMenuItem.ImageSource = WpfUtils.LoadBitmap(Properties.Resources.network);
            ExitMenuItem.ImageSource = WpfUtils.GetExitBitmap();
            OpenMenuItem.ImageSource = WpfUtils.GetOpenBitmap();
            NewMenuItem.ImageSource = WpfUtils.GetNewBitmap();
            NewWindowMenuItem.ImageSource = WpfUtils.GetNewWindowBitmap();

            // http://stackoverflow.com/questions/1096634/why-cant-wpf-controls-be-added-to-a-windows-forms-form

            workflowModel.SelectionChanged += WorkflowSelectionChanged;

            // The WinForms panel can't be placed in WPF directly, so it goes into the host element
            // UpperLeftHost.
            UpperLeftHost.Child = workflowPanel;

            RibbonWindow1.Icon = WpfUtils.LoadBitmap(Properties.Resources.Perseus);

            AllowDrop = true;

            // This line somehow fixes the drop down height issue for Intellitrace
            // Otherwise, move the InitializeComponent to the end of the initialization
            workflowPanel.ResumeLayout();

            VersionLabel.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;

            SetTitle();

            // Drag-enter is handled by a shared static handler; the drop itself is handled here
            // because loading needs this window's Upload and LoadSession.
            this.DragEnter += PerseusUtil.PerseusMainFormDragEnter;
            this.Drop += PerseusMainFormDragDrop;

            // inFiles may be null; Init then only builds the ribbon.
            Init(inFiles);
        }

        /// <summary>
        /// Fills the properties grid for the single selected node; updateTable is true when the
        /// data tab should be activated as well, and selectedIndex picks the data itself (0) or
        /// analysis result k (k, 1-based).
        /// </summary>
        public void WorkflowSelectionChanged(bool updateTable, int selectedIndex)
        {
            var nodes = workflowModel.selectedNodes;
            // With no node or several nodes selected, the grid is emptied and nothing else
            // changes.
            if (nodes.Count == 0 || nodes.Count > 1)
            {
                PropertiesGrid.Children.Clear();
                return;
            }
            // Exactly one node is selected here, so the first array element is that node.
            WorkflowNode selectedNode = nodes.ToArray()[0];
            if (selectedNode is ActivityNode)
            {
                // Clearing first drops the previous ScrollViewer, which still holds
                // activityPropertiesControl as its content; a WPF element can have only one
                // parent, so the control must be released before it is wrapped again.
                PropertiesGrid.Children.Clear();
                PropertiesGrid.Children.Add(new ScrollViewer
                {
                    Content = activityPropertiesControl,
                    HorizontalScrollBarVisibility = ScrollBarVisibility.Visible
                });
                // Nodes that are not ActivityNode are treated as DataNode by the cast in the else
                // branch.
                var activityNode = (ActivityNode)selectedNode;
                activityPropertiesControl.Init(activityNode.parameters, activityNode.TypeName, activityNode.name, activityNode.timeSpan);
            }
            else
            {
                var dNode = (DataNode)selectedNode;
                if (updateTable)
                {
                    // The tab is shown with the node's current selectedComponent, before
                    // selectedIndex is applied; the index is taken over only when the node has
                    // none yet (negative).
                    ActivateDataForm(dNode);
                    if (dNode.selectedComponent < 0)
                    {
                        dNode.selectedComponent = selectedIndex;
                    }
                }
                else
                    dNode.selectedComponent = selectedIndex;
                // Zero and the unset value -1 both show the data itself; e.g. selectedComponent 2
                // goes to the else branch and shows analysis entry 1.
                if (dNode.selectedComponent <= 0)
                {
                    // data node
                    PropertiesGrid.Children.Clear();
                    // The tab may be absent, in which case the properties control is initialised
                    // with null data.
                    DataMainControl mc = GetDataNodeControl(dNode.id, dNode.DataType);
                    IData data = mc != null ? mc.Data : null;
                    dataPropertiesControl.Init(data, dNode);
                    PropertiesGrid.Children.Add(dataPropertiesControl);
                }
                else
                {
                    PropertiesGrid.Children.Clear();
                    PropertiesGrid.Children.Add(new ScrollViewer
                    {
                        Content = activityPropertiesControl,
                        HorizontalScrollBarVisibility = ScrollBarVisibility.Visible
                    });
                    // Components are 1-based while the analysis lists are 0-based, hence the -1 on
                    // all three lists.
                    activityPropertiesControl.Init(dNode.analysisParameters[dNode.selectedComponent - 1], "Analysis", dNode.analysisNames[dNode.selectedComponent - 1], dNode.analysisTimeSpans[dNode.selectedComponent - 1]);
                }
            }
        }

        /// <summary>
        /// Wires tab selection back into the workflow, builds one ribbon tab per data kind, then
        /// loads any files given on the command line in their given order.
        /// </summary>
        private void Init(IEnumerable<string> inFiles)
        {
            // Tab selection reports the active tab and its selected sub-tab to SelectFromData; any
            // exception in this handler is swallowed, so a failing selection update leaves the UI
            // as it is.
            MultiTabControl.SelectionChanged += () =>
                 {
                     try
                     {
                         var selectedChild = MultiTabControl.ActiveChild;
                         if (selectedChild == null)
                             return;
                         // Every child of MultiTabControl is treated as a DataMainControl here and
                         // in the other loops of this class.
                         var d = (DataMainControl)selectedChild;
                         SelectFromData(d, d.SelectedIndex);
                     }
                     catch (Exception)
                     {
                     }
                 };
            // Only active plugins are offered; AddStandardActivities filters them further by
            // activity kind.
            var activeActs = PerseusUtil.GetActivePlugins();

            // Each handler finds its plugin by the display name of the clicked item, so
            // GetName(sender) has to return exactly the plugin's Name; uploads get a new empty
            // data object of the tab's kind, and the five files give the heading order for the
            // submenu groups.
            AddStandardActivities(activeActs.GetPluginsOfType<IMatrixActivity>(), Ribbon1, "Matrix",
                (sender, e) => Upload(PerseusUtil.GetPluginByName<IMatrixUpload>(GetName(sender)), new MatrixData(), null),
                (sender, e) => Processing(PerseusUtil.GetPluginByName<IMatrixProcessing>(GetName(sender)), DataType2.Matrix),
                (sender, e) => FromMatrix(PerseusUtil.GetPluginByName<PerseusLib.Data.Matrix.IMatrixFromMatrix>(GetName(sender)), DataType2.Matrix),
                (sender, e) => ToMatrix(PerseusUtil.GetPluginByName<PerseusLib.Data.Matrix.IMatrixToMatrix>(GetName(sender)), DataType2.Matrix),
                (sender, e) => Analysis(PerseusUtil.GetPluginByName<IMatrixAnalysis>(GetName(sender)), DataType2.Matrix),
                (sender, e) => MultiProcessing(PerseusUtil.GetPluginByName<IMatrixMultiProcessing>(GetName(sender)), DataType2.Matrix),
                (sender, e) => Export(PerseusUtil.GetPluginByName<IMatrixExport>(GetName(sender)), DataType2.Matrix),
                @"\perseus\headingOrderMatrixProcessing.txt",
                @"\perseus\headingOrderMatrixFromMatrix.txt",
                @"\perseus\headingOrderMatrixToMatrix.txt",
                @"\perseus\headingOrderMatrixAnalysis.txt",
                @"\perseus\headingOrderMatrixMultiProcessing.txt");

            // Same layout as the matrix tab; the From matrix and To matrix handlers pass Network
            // as the kind of the non-matrix side.
            AddStandardActivities(activeActs.GetPluginsOfType<INetworkActivity>(), Ribbon1, "Network",
                (sender, e) => Upload(PerseusUtil.GetPluginByName<INetworkUpload>(GetName(sender)), new NetworkData(), null),
                (sender, e) => Processing(PerseusUtil.GetPluginByName<INetworkProcessing>(GetName(sender)), DataType2.Network),
                (sender, e) => FromMatrix(PerseusUtil.GetPluginByName<PerseusLib.Api.NetworkApi.INetworkFromMatrix>(GetName(sender)), DataType2.Network),
                    (sender, e) => ToMatrix(PerseusUtil.GetPluginByName<PerseusLib.Api.NetworkApi.INetworkToMatrix>(GetName(sender)), DataType2.Network),
                (sender, e) => Analysis(PerseusUtil.GetPluginByName<INetworkAnalysis>(GetName(sender)), DataType2.Network),
                (sender, e) => MultiProcessing(PerseusUtil.GetPluginByName<INetworkMultiProcessing>(GetName(sender)), DataType2.Network),
                (sender, e) => Export(PerseusUtil.GetPluginByName<INetworkExport>(GetName(sender)), DataType2.Network),
                @"\perseus\headingOrderNetworkProcessing.txt",
                @"\perseus\headingOrderNetworkFromMatrix.txt",
                @"\perseus\headingOrderNetworkToMatrix.txt",
                @"\perseus\headingOrderNetworkAnalysis.txt",
                @"\perseus\headingOrderNetworkMultiProcessing.txt");

            // Same wiring for structure data.
            AddStandardActivities(activeActs.GetPluginsOfType<IStructureActivity>(), Ribbon1, "Structure",
                (sender, e) => Upload(PerseusUtil.GetPluginByName<IStructureUpload>(GetName(sender)), new StructureData(), null),
                (sender, e) => Processing(PerseusUtil.GetPluginByName<IStructureProcessing>(GetName(sender)), DataType2.Structure),
                (sender, e) => FromMatrix(PerseusUtil.GetPluginByName<PerseusLib.Api.StructureApi.IStructureFromMatrix>(GetName(sender)), DataType2.Structure),
                (sender, e) => ToMatrix(PerseusUtil.GetPluginByName<PerseusLib.Api.StructureApi.IStructureToMatrix>(GetName(sender)), DataType2.Structure),
                (sender, e) => Analysis(PerseusUtil.GetPluginByName<IStructureAnalysis>(GetName(sender)), DataType2.Structure),
                (sender, e) => MultiProcessing(PerseusUtil.GetPluginByName<IStructureMultiProcessing>(GetName(sender)), DataType2.Structure),
                (sender, e) => Export(PerseusUtil.GetPluginByName<IStructureExport>(GetName(sender)), DataType2.Structure),
                @"\perseus\headingOrderStructureProcessing.txt",
                @"\perseus\headingOrderStructureFromMatrix.txt",
                @"\perseus\headingOrderStructureToMatrix.txt",
                @"\perseus\headingOrderStructureAnalysis.txt",
                @"\perseus\headingOrderStructureMultiProcessing.txt");

            // Same wiring for document data.
            AddStandardActivities(activeActs.GetPluginsOfType<IDocumentActivity>(), Ribbon1, "Document",
                (sender, e) => Upload(PerseusUtil.GetPluginByName<IDocumentUpload>(GetName(sender)), new DocumentData(), null),
                (sender, e) => Processing(PerseusUtil.GetPluginByName<IDocumentProcessing>(GetName(sender)), DataType2.Document),
                (sender, e) => FromMatrix(PerseusUtil.GetPluginByName<PerseusApi.Document.IDocumentFromMatrix>(GetName(sender)), DataType2.Document),
                (sender, e) => ToMatrix(PerseusUtil.GetPluginByName<PerseusApi.Document.IDocumentToMatrix>(GetName(sender)), DataType2.Document),
                (sender, e) => Analysis(PerseusUtil.GetPluginByName<IDocumentAnalysis>(GetName(sender)), DataType2.Document),
                (sender, e) => MultiProcessing(PerseusUtil.GetPluginByName<IDocumentMultiProcessing>(GetName(sender)), DataType2.Document),
                (sender, e) => Export(PerseusUtil.GetPluginByName<IDocumentExport>(GetName(sender)), DataType2.Document),
                @"\perseus\headingOrderDocumentProcessing.txt",
                @"\perseus\headingOrderDocumentFromMatrix.txt",
                @"\perseus\headingOrderDocumentToMatrix.txt",
                @"\perseus\headingOrderDocumentAnalysis.txt",
                @"\perseus\headingOrderDocumentMultiProcessing.txt");

            // Same wiring for sequence data.
            AddStandardActivities(activeActs.GetPluginsOfType<ISequenceActivity>(), Ribbon1, "Sequence",
                (sender, e) => Upload(PerseusUtil.GetPluginByName<ISequenceUpload>(GetName(sender)), new SequenceData(), null),
                (sender, e) => Processing(PerseusUtil.GetPluginByName<ISequenceProcessing>(GetName(sender)), DataType2.Sequence),
                (sender, e) => FromMatrix(PerseusUtil.GetPluginByName<PerseusLib.Api.SequenceApi.ISequenceFromMatrix>(GetName(sender)), DataType2.Sequence),
                (sender, e) => ToMatrix(PerseusUtil.GetPluginByName<PerseusLib.Api.SequenceApi.ISequenceToMatrix>(GetName(sender)), DataType2.Sequence),
                (sender, e) => Analysis(PerseusUtil.GetPluginByName<ISequenceAnalysis>(GetName(sender)), DataType2.Sequence),
                (sender, e) => MultiProcessing(PerseusUtil.GetPluginByName<ISequenceMultiProcessing>(GetName(sender)), DataType2.Sequence),
                (sender, e) => Export(PerseusUtil.GetPluginByName<ISequenceExport>(GetName(sender)), DataType2.Sequence),
                @"\perseus\headingOrderSequenceProcessing.txt",
                @"\perseus\headingOrderSequenceFromMatrix.txt",
                @"\perseus\headingOrderSequenceToMatrix.txt",
                @"\perseus\headingOrderSequenceAnalysis.txt",
                @"\perseus\headingOrderSequenceMultiProcessing.txt");

            // Same wiring for image data.
            AddStandardActivities(activeActs.GetPluginsOfType<IImageActivity>(), Ribbon1, "Image",
                (sender, e) => Upload(PerseusUtil.GetPluginByName<IImageUpload>(GetName(sender)), new ImageData(), null),
                (sender, e) => Processing(PerseusUtil.GetPluginByName<IImageProcessing>(GetName(sender)), DataType2.Image),
                (sender, e) => FromMatrix(PerseusUtil.GetPluginByName<PerseusLib.Api.ImageApi.IImageFromMatrix>(GetName(sender)), DataType2.Image),
                (sender, e) => ToMatrix(PerseusUtil.GetPluginByName<PerseusLib.Api.ImageApi.IImageToMatrix>(GetName(sender)), DataType2.Image),
                (sender, e) => Analysis(PerseusUtil.GetPluginByName<IImageAnalysis>(GetName(sender)), DataType2.Image),
                (sender, e) => MultiProcessing(PerseusUtil.GetPluginByName<IImageMultiProcessing>(GetName(sender)), DataType2.Image),
                (sender, e) => Export(PerseusUtil.GetPluginByName<IImageExport>(GetName(sender)), DataType2.Image),
                @"\perseus\headingOrderImageProcessing.txt",
                @"\perseus\headingOrderImageFromMatrix.txt",
                @"\perseus\headingOrderImageToMatrix.txt",
                @"\perseus\headingOrderImageAnalysis.txt",
                @"\perseus\headingOrderImageMultiProcessing.txt");


            // Same wiring for movie data.
            AddStandardActivities(activeActs.GetPluginsOfType<IMovieActivity>(), Ribbon1, "Movie",
                (sender, e) => Upload(PerseusUtil.GetPluginByName<IMovieUpload>(GetName(sender)), new MovieData(), null),
                (sender, e) => Processing(PerseusUtil.GetPluginByName<IMovieProcessing>(GetName(sender)), DataType2.Movie),
                (sender, e) => FromMatrix(PerseusUtil.GetPluginByName<PerseusLib.Api.MovieApi.IMovieFromMatrix>(GetName(sender)), DataType2.Movie),
                (sender, e) => ToMatrix(PerseusUtil.GetPluginByName<PerseusLib.Api.MovieApi.IMovieToMatrix>(GetName(sender)), DataType2.Movie),
                (sender, e) => Analysis(PerseusUtil.GetPluginByName<IMovieAnalysis>(GetName(sender)), DataType2.Movie),
                (sender, e) => MultiProcessing(PerseusUtil.GetPluginByName<IMovieMultiProcessing>(GetName(sender)), DataType2.Movie),
                (sender, e) => Export(PerseusUtil.GetPluginByName<IMovieExport>(GetName(sender)), DataType2.Movie),
                @"\perseus\headingOrderMovieProcessing.txt",
                @"\perseus\headingOrderMovieFromMatrix.txt",
                @"\perseus\headingOrderMovieToMatrix.txt",
                @"\perseus\headingOrderMovieAnalysis.txt",
                @"\perseus\headingOrderMovieMultiProcessing.txt");

            AddVisualizations(activeActs.GetPluginsOfType<IVisualization>());

            if (inFiles != null)
            {
                // Each file goes through the same extension dispatch as a drop, so a file may open
                // a parameter dialog or a session-discard prompt.
                foreach (string file in inFiles)
                {
                    LoadDrop(file);
                }
            }
        }

        /// <summary>
        /// Called when a tab is selected; the model picks the data node matching the tab's id and
        /// type and sets its selected component, and the panel is then repainted to show the new
        /// selection.
        /// </summary>
        public void SelectFromData(DataMainControl mc, int selectedIndex)
        {
            if (mc == null)
                return;
            workflowModel.SelectFromData(mc.Id, mc.DataType, selectedIndex);
            workflowPanel.Invalidate(true);
        }

        private void PerseusMainFormDragDrop(object sender, DragEventArgs e)
        {
            // The drop payload is the list of file paths, which GetValidFiles filters before any
            // of them is loaded.
            var dropped = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            dropped = PerseusUtil.GetValidFiles(dropped);
            foreach (string file in dropped)
            {
                LoadDrop(file);
            }
        }

        /// <summary>
        /// Linear search over the open tabs; both type and id must match because each data class
        /// keeps its own serial counter, so the same id can appear once per type. Returns null when
        /// no tab matches.
        /// </summary>
        internal DataMainControl GetDataNodeControl(int id, DataType2 type)
        {
            foreach (var uiElt in MultiTabControl.Children)
            {
                var control = (DataMainControl)uiElt;
                if (control.DataType != type)
                    continue;
                if (control.Id == id)
                    return control;
            }
            return null;
        }

        /// <summary>
        /// Brings a data node's tab to the front with the node's selected sub-tab; a node without a
        /// tab is ignored.
        /// </summary>
        internal void ActivateDataForm(DataNode dataNode)
        {
            var mc = GetDataNodeControl(dataNode.id, dataNode.DataType);
            if (mc == null)
                return;
            MultiTabControl.ActivateChild(mc);
            mc.ShowTab(dataNode.selectedComponent);
            // A visible multi-processing window also takes the node as its input, so it follows
            // the selection.
            if (multiProcessingWindow != null && multiProcessingWindow.Visibility == Visibility.Visible)
                multiProcessingWindow.SetInput(dataNode);
        }


        /// <summary>
        /// Recovers the activity name from whichever ribbon element raised the click: menu items
        /// built by AddActivity carry a StackPanel header whose first child is the name TextBlock,
        /// and quick-launch buttons carry the name in ToolTipTitle.
        /// </summary>
        private static string GetName(object sender)
        {
            // "name (shortcut)" -> "name"
            if (sender is StackPanel)
            {
                return ((TextBlock)((StackPanel)sender).Children[0]).Text;
            }
            if (sender is HeaderedItemsControl)
            {
                // should be unique, therefore select first
                object o = ((HeaderedItemsControl)sender).Header;
                // A header that is itself a StackPanel goes through the same first-TextBlock rule
                // by recursion; other headers use their string form.
                return o is StackPanel ? GetName(o) : o.ToString();
            }
            if (sender is RibbonButton)
            {
                return ((RibbonButton)sender).ToolTipTitle;
            }
            // Any other sender falls back to ToString, which only finds a plugin if it equals the
            // plugin name.
            return sender.ToString();
        }

        /// <summary>
        /// Chooses a loader from the text after the last dot, lowercased; e.g. "run.v2.TXT" gives
        /// ".txt" and opens the generic matrix upload with the file prefilled.
        /// </summary>
        private void LoadDrop(string file)
        {
            int dotIndex = file.LastIndexOf('.');
            // A path with no dot at all is skipped; a path whose only dot is in a folder name
            // gives a substring that matches no case and is skipped too.
            if (dotIndex < 0)
                return;
            switch (file.Substring(dotIndex).ToLower())
            {
                case ".txt":
                case ".csv":
                    Upload(PerseusUtil.GetPluginByName<IMatrixUpload>("Generic matrix upload"), new MatrixData(), file);
                    break;
                case ".dontKnow":
                    Upload(PerseusUtil.GetPluginByName<INetworkUpload>("Generic network upload"), new NetworkData(), file);
                    break;
                case ".dontKnow2":
                    Upload(PerseusUtil.GetPluginByName<IStructureUpload>("Generic structure upload"), new StructureData(), file);
                    break;
                case ".dontKnow3":
                    Upload(PerseusUtil.GetPluginByName<ISequenceUpload>("Generic sequence upload"), new SequenceData(), file);
                    break;
                case ".dontKnow4":
                    Upload(PerseusUtil.GetPluginByName<IDocumentUpload>("Generic document upload"), new DocumentData(), file);
                    break;
                case ".dontKnow5":
                    Upload(PerseusUtil.GetPluginByName<IImageUpload>("Generic image upload"), new ImageData(), file);
                    break;
                // Session files replace the current session, after a confirmation if tabs are
                // open.
                case ".sps":
                    LoadSession(file);
                    break;
            }

        }

        /// <summary>
        /// Reads a SessionInfo from the file and applies it; returns false when reading fails or
        /// the user declines to discard the current session, so callers keep the old file name.
        /// </summary>
        private bool LoadSession(string path)
        {
            // Opened outside the try, so an error opening the file is not caught here and goes to
            // the caller.
            var fs = new FileStream(path, FileMode.Open);
            // The SessionBinder is set on the reading side only, where it decides which types the
            // stream is allowed to produce.
            var formatter = new BinaryFormatter { Binder = new SessionBinder() };
            SessionInfo si;
            try
            {
                // Only SerializationException is handled; a stream holding another type fails the
                // cast with an exception that goes to the caller.
                si = (SessionInfo)formatter.Deserialize(fs);
            }
            catch (SerializationException)
            {
                ShowMessage("Failed to read session.");
                // Debug builds rethrow so the original exception is kept; other builds report
                // false after the message.
                if (BuildType.debug)
                    throw;
                return false;
            }
            finally
            {
                // The stream is closed on every path before FillSessionInfo runs, so the file is
                // no longer open while the tabs are rebuilt.
                fs.Close();
            }
            return FillSessionInfo(si);
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file of the same name; a serialization error is
        /// reported and, in debug builds, rethrown.
        /// </summary>
        private void SaveSession(string path)
        {
            SessionInfo si = CreateSessionInfo();
            var fs = new FileStream(path, FileMode.Create);
            var formatter = new BinaryFormatter();
            try
            {
                formatter.Serialize(fs, si);
            }
            catch (SerializationException)
            {
                ShowMessage("Failed to write session.");
                if (BuildType.debug)
                    throw;
            }
            finally
            {
                fs.Close();
            }
        }

        /// <summary>
        /// Snapshot of the whole session: the seven static serial counters, one DataInfo per open
        /// tab of any type, and the workflow graph with its size and selection.
        /// </summary>
        private SessionInfo CreateSessionInfo()
        {
            var si = new SessionInfo
            {
                MatrixSerial = MatrixData.serial,
                DocumentSerial = DocumentData.serial,
                NetworkSerial = NetworkData.serial,
                ImageSerial = ImageData.serial,
                SequenceSerial = SequenceData.serial,
                StructureSerial = StructureData.serial,
                MovieSerial = MovieData.serial
            };
            var dataControls = MultiTabControl.Children;
            // Despite its name this array holds the DataInfo of every tab, in tab order, whatever
            // its data type.
            si.MatrixInfos = new DataInfo[dataControls.Length];
            for (int i = 0; i < dataControls.Length; i++)
            {
                DataMainControl mc = (DataMainControl)dataControls[i];
                si.MatrixInfos[i] = mc.GetDataInfo();
            }
            // Nodes, edges, canvas size and selection are stored together so SetData can restore
            // the graph as it was drawn.
            si.WorkflowData = new WorkflowData
            {
                edges = workflowModel.edges,
                nodes = workflowModel.nodes,
                height = workflowModel.height,
                width = workflowModel.width,
                selectedNodes = workflowModel.selectedNodes
            };
            return si;
        }

        /// <summary>
        /// Replaces the current session with si, or resets to an empty session when si is null;
        /// returns false only when the user cancels the discard prompt.
        /// </summary>
        private bool FillSessionInfo(SessionInfo si)
        {
            // The prompt appears only if tabs are open; Cancel returns before anything is changed.
            if (MultiTabControl.HasChildControls)
            {
                MessageBoxResult dr = MessageBox.Show("Are you sure that you want to discard the current session?",
                    "Please confirm...", MessageBoxButton.OKCancel);
                if (dr == MessageBoxResult.Cancel)
                    return false;
                MultiTabControl.Clear();
            }
            // The null case is the Close menu: counters go back to 0 and the graph and both
            // property panels are cleared.
            if (si == null)
            {
                MatrixData.serial = 0;
                DocumentData.serial = 0;
                NetworkData.serial = 0;
                ImageData.serial = 0;
                SequenceData.serial = 0;
                StructureData.serial = 0;
                MovieData.serial = 0;
                workflowModel.Clear();
                dataPropertiesControl.Clear();
                activityPropertiesControl.Clear();
                workflowPanel.Invalidate(true);
                return true;
            }
            // Counters are restored before tabs are rebuilt, so the static counters match the ids
            // saved with the data.
            MatrixData.serial = si.MatrixSerial;
            DocumentData.serial = si.DocumentSerial;
            NetworkData.serial = si.NetworkSerial;
            ImageData.serial = si.ImageSerial;
            SequenceData.serial = si.SequenceSerial;
            StructureData.serial = si.StructureSerial;
            MovieData.serial = si.MovieSerial;
            // The graph is restored before the tabs because each tab takes its display name and
            // color from the data node found in the model.
            workflowModel.SetData(si.WorkflowData);
            foreach (var dInfo in si.MatrixInfos)
            {
                DataMainControl mc = new DataMainControl(dInfo.Data);
                mc.SetStatusLabel(SetStatusString);
                // Nodes are found by id and type together, as ids can repeat across data types.
                DataNode dnode = workflowModel.GetDataNode(dInfo.Data.Id, dInfo.Data.DataType2);
                for (int i = 0; i < dInfo.Results.Count; i++)
                {
                    IAnalysisResult result = dInfo.Results[i];
                    // The loop variable i is shared by all iterations of a for loop, so a lambda
                    // capturing it would see its final value; copying it into resultIndex gives
                    // each result control its own index, e.g. results 0 and 1 keep 0 and 1.
                    int resultIndex = i;
                    mc.SetResultControl(result, data => SetResultControl(data, dnode, resultIndex));
                }
                mc.Margin = new Thickness(0);
                mc.Padding = new Thickness(0);
                // The node's System.Drawing color is converted to a WPF brush, so a restored tab
                // is colored like its node.
                System.Drawing.Color col = dnode.FillColor;
                MultiTabControl.AddControl(mc, dnode.DisplayName, new SolidColorBrush(System.Windows.Media.Color.FromArgb(col.A, col.R, col.G, col.B)));
            }
            return true;
        }

        // standard activities
        public static void AddStandardActivities(
            IList<IActivity> activities, Ribbon ribbon, string tabHeader, RoutedEventHandler clickUpload, RoutedEventHandler clickProcessing, 
            RoutedEventHandler clickFromMatrix, RoutedEventHandler clickToMatrix, RoutedEventHandler clickAnalysis,
            RoutedEventHandler clickMultiProcessing, RoutedEventHandler clickExport, string processingHeadingFile,
            string fromMatrixHeadingFile, string toMatrixHeadingFile, string analysisHeadingFile, string multiProcessingHeadingFile)
        {
            if (!activities.Any())
                return;
            RibbonTab ribbonTab = new RibbonTab {Header = tabHeader, ContextMenu = null};
            ribbon.Items.Add(ribbonTab);

            // Uploads are not grouped into submenus, so only their quick-launch buttons are
            // placed; an upload whose HasButton is false appears nowhere in this group.
            IEnumerable<IUpload> uploads = activities.GetPluginsOfType<IUpload>();
            if (uploads.Any())
            {
                var ribbonGroup = new RibbonGroup {Header = "Load", ContextMenu = null};
                var bitmap = WpfUtils.LoadBitmap(Properties.Resources.import);
                ribbonGroup.SmallImageSource = bitmap;
                ribbonGroup.LargeImageSource = bitmap;
                ribbonTab.Items.Add(ribbonGroup);
                List<RibbonButton> addedButtons = new List<RibbonButton>();
                foreach (IUpload upload in uploads)
                {
                    RibbonButton b = AddActivity(upload, clickUpload, ribbonGroup, null);
                    if (b != null)
                        addedButtons.Add(b);
                }
                // A menuCount of 0 makes AddButtons place each button on its own.
                AddButtons(addedButtons, ribbonGroup, 0);
            }

            // Processing activities are grouped into one submenu per heading, with headings read
            // in the order from processingHeadingFile, plus a Misc. submenu for those without a
            // heading.
            IProcessing[] processings = activities.GetPluginsOfType<IProcessing>();
            if (processings.Any())
            {
                var ribbonGroup = new RibbonGroup {Header = "Processing", ContextMenu = null};
                var bitmap = WpfUtils.LoadBitmap(Properties.Resources.processing);
                ribbonGroup.SmallImageSource = bitmap;
                ribbonGroup.LargeImageSource = bitmap;
                ribbonTab.Items.Add(ribbonGroup);
                List<RibbonButton> addedButtons = new List<RibbonButton>();
                foreach (string heading in PerseusUtil.GetAllHeadings(processings, processingHeadingFile))
                {
                    // The submenus are placed first; the quick-launch buttons they return are
                    // collected and placed after all of them.
                    addedButtons.AddRange(AddToSubMenu(heading, ribbonGroup, PerseusUtil.GetActivitiesByHeading(heading, processings), clickProcessing));
                }
                IEnumerable<IActivity> remaining = PerseusUtil.GetActivitiesWithoutHeading(processings);
                addedButtons.AddRange(AddSubMenuRemaining(remaining, clickProcessing, ribbonGroup));
                // menuCount is the number of submenus just added, e.g. 4 headings plus a non-empty
                // Misc. submenu give 5.
                AddButtons(addedButtons, ribbonGroup, PerseusUtil.GetAllHeadings(processings, processingHeadingFile).Length + (remaining.Any()?1:0));
            }


            // Same layout as the Processing group, with the processing icon and the from-matrix
            // heading order.
            IFromMatrix[] fromMatrix = activities.GetPluginsOfType<IFromMatrix>();
            if (fromMatrix.Any())
            {
                var ribbonGroup = new RibbonGroup {Header = "From matrix", ContextMenu = null};
                var bitmap = WpfUtils.LoadBitmap(Properties.Resources.processing);
                ribbonGroup.SmallImageSource = bitmap;
                ribbonGroup.LargeImageSource = bitmap;
                ribbonTab.Items.Add(ribbonGroup);
                List<RibbonButton> addedButtons = new List<RibbonButton>();
                foreach (string heading in PerseusUtil.GetAllHeadings(fromMatrix, fromMatrixHeadingFile))
                {
                    addedButtons.AddRange(AddToSubMenu(heading, ribbonGroup, PerseusUtil.GetActivitiesByHeading(heading, fromMatrix), clickFromMatrix));
                }
                IEnumerable<IActivity> remaining = PerseusUtil.GetActivitiesWithoutHeading(fromMatrix);
                addedButtons.AddRange(AddSubMenuRemaining(remaining, clickFromMatrix, ribbonGroup));
                // Headings are read a second time only to count the submenus added above.
                AddButtons(addedButtons, ribbonGroup, PerseusUtil.GetAllHeadings(fromMatrix, fromMatrixHeadingFile).Length + (remaining.Any() ? 1 : 0));
            }

            // Same layout for activities that produce a matrix from this tab's data type.
            IToMatrix[] toMatrix = activities.GetPluginsOfType<IToMatrix>();
            if (toMatrix.Any())
            {
                var ribbonGroup = new RibbonGroup { Header = "To matrix", ContextMenu = null };
                var bitmap = WpfUtils.LoadBitmap(Properties.Resources.processing);
                ribbonGroup.SmallImageSource = bitmap;
                ribbonGroup.LargeImageSource = bitmap;
                ribbonTab.Items.Add(ribbonGroup);
                List<RibbonButton> addedButtons = new List<RibbonButton>();
                foreach (string heading in PerseusUtil.GetAllHeadings(toMatrix, toMatrixHeadingFile))
                {
                    addedButtons.AddRange(AddToSubMenu(heading, ribbonGroup, PerseusUtil.GetActivitiesByHeading(heading, toMatrix), clickToMatrix));
                }
                IEnumerable<IActivity> remaining = PerseusUtil.GetActivitiesWithoutHeading(toMatrix);
                addedButtons.AddRange(AddSubMenuRemaining(remaining, clickToMatrix, ribbonGroup));
                AddButtons(addedButtons, ribbonGroup, PerseusUtil.GetAllHeadings(toMatrix, toMatrixHeadingFile).Length + (remaining.Any() ? 1 : 0));
            }

            // Same layout for analyses, with its own icon and heading order.
            IAnalysis[] analyses = activities.GetPluginsOfType<IAnalysis>();
            if (analyses.Any())
            {
                var ribbonGroup = new RibbonGroup {Header = "Analysis", ContextMenu = null};
                var bitmap = WpfUtils.LoadBitmap(Properties.Resources.multProc);
                ribbonGroup.SmallImageSource = bitmap;
                ribbonGroup.LargeImageSource = bitmap;
                ribbonTab.Items.Add(ribbonGroup);
                List<RibbonButton> addedButtons = new List<RibbonButton>();
                foreach (string heading in PerseusUtil.GetAllHeadings(analyses, analysisHeadingFile))
                {
                    addedButtons.AddRange(AddToSubMenu(heading, ribbonGroup, PerseusUtil.GetActivitiesByHeading(heading, analyses), clickAnalysis));
                }
                IEnumerable<IActivity> remaining = PerseusUtil.GetActivitiesWithoutHeading(analyses);
                addedButtons.AddRange(AddSubMenuRemaining(remaining, clickAnalysis, ribbonGroup));
                AddButtons(addedButtons, ribbonGroup, PerseusUtil.GetAllHeadings(analyses, analysisHeadingFile).Length + (remaining.Any() ? 1 : 0));
            }

            // Same layout for multi-processing activities; they get their input from the
            // multi-processing window.
            IMultiProcessing[] multis = activities.GetPluginsOfType<IMultiProcessing>();
            if (multis.Any())
            {
                var ribbonGroup = new RibbonGroup { Header = "Multi-proc.", ContextMenu = null };
                var bitmap = WpfUtils.LoadBitmap(Properties.Resources.multiProc);
                ribbonGroup.SmallImageSource = bitmap;
                ribbonGroup.LargeImageSource = bitmap;
                ribbonTab.Items.Add(ribbonGroup);
                List<RibbonButton> addedButtons = new List<RibbonButton>();
                foreach (string heading in PerseusUtil.GetAllHeadings(multis, multiProcessingHeadingFile))
                {
                    addedButtons.AddRange(AddToSubMenu(heading, ribbonGroup, PerseusUtil.GetActivitiesByHeading(heading, multis), clickMultiProcessing));
                }
                IEnumerable<IActivity> remaining = PerseusUtil.GetActivitiesWithoutHeading(multis);
                addedButtons.AddRange(AddSubMenuRemaining(remaining, clickMultiProcessing, ribbonGroup));
                AddButtons(addedButtons, ribbonGroup, PerseusUtil.GetAllHeadings(multis, multiProcessingHeadingFile).Length + (remaining.Any() ? 1 : 0));
            }

            // Exports, like uploads, get no submenus, so only exports with HasButton appear in
            // this group.
            IEnumerable<IExport> exports = activities.GetPluginsOfType<IExport>();
            if (exports.Any())
            {
                var ribbonGroup = new RibbonGroup { Header = "Export", ContextMenu = null };
                var bitmap = WpfUtils.LoadBitmap(Properties.Resources.export);
                ribbonGroup.SmallImageSource = bitmap;
                ribbonGroup.LargeImageSource = bitmap;
                ribbonTab.Items.Add(ribbonGroup);
                List<RibbonButton> addedButtons = new List<RibbonButton>();
                foreach (IExport export in exports)
                {
                    RibbonButton b = AddActivity(export, clickExport, ribbonGroup, null);
                    if (b != null)
                        addedButtons.Add(b);
                }
                AddButtons(addedButtons, ribbonGroup, 0);
            }
        }

        /// <summary>
        /// Puts activities without a heading into a Misc. submenu; an empty list adds no submenu
        /// and yields no buttons.
        /// </summary>
        private static IEnumerable<RibbonButton> AddSubMenuRemaining(IEnumerable<IActivity> activities, RoutedEventHandler click, RibbonGroup rg)
        {
            return !activities.Any() ? new List<RibbonButton>() : AddToSubMenu("Misc.", rg, activities, click);
        }

        /// <summary>
        /// Fills the free slots next to the submenus with rows of up to five small buttons;
        /// menuCount % 3 is the number of slots used in the last column of three, and 3 minus that
        /// is the number of rows that fit.
        /// </summary>
        private static void AddButtons(IList<RibbonButton> buttons, ItemsControl rg, int menuCount)
        {
            if (!buttons.Any())
                return;
            // e.g. 5 submenus give 5 % 3 = 2 used, so one free slot; 4 submenus give 1 used, so
            // two free slots.
            int remainingButtons = menuCount % 3;
            if (remainingButtons > 0)
                remainingButtons = 3 - remainingButtons;
            else
            {
                AddRemainingButtons(buttons, rg);
                return;
            }
            RibbonButton[] firstRow, rest;
            // The first row takes up to five buttons; if that is all of them, nothing further is
            // added.
            Split(buttons, out firstRow, out rest, 5);
            AddButtonRow(firstRow, rg);
            if (rest.Length == 0)
                return;
            // With one free slot, everything after the first row is added on its own.
            if (remainingButtons == 1)
            {
                AddRemainingButtons(rest, rg);
            }
            else
            {
                RibbonButton[] secondRow, remainder;
                // With two free slots, a second row takes up to five more and the rest go on their
                // own, e.g. 12 buttons become 5 + 5 + 2.
                Split(rest, out secondRow, out remainder, 5);
                AddButtonRow(secondRow, rg);
                if (remainder.Length == 0)
                    return;
                AddRemainingButtons(remainder, rg);
            }
        }

        /// <summary>
        /// Puts the buttons side by side in one grid that counts as a single ribbon item, one
        /// 20-pixel column per button; with five buttons the columns fill the 100-pixel width
        /// exactly.
        /// </summary>
        private static void AddButtonRow(IList<RibbonButton> b, ItemsControl rg)
        {
            var g = new Grid {Width = ribbonMenuWidth, Height = ribbonItemHeight};
            for (int i = 0; i < b.Count; i++)
            {
                g.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(ribbonItemHeight, GridUnitType.Pixel) });
            }
            for (int i = 0; i < b.Count; i++)
            {
                b[i].SetValue(Grid.ColumnProperty, i);
                g.Children.Add(b[i]);
            }
            rg.Items.Add(g);
        }

        /// <summary>
        /// A list of at most n buttons goes whole into part1 with an empty part2; a longer list is
        /// cut at position n.
        /// </summary>
        private static void Split(IList<RibbonButton> buttons, out RibbonButton[] part1, out RibbonButton[] part2, int n)
        {
            if (buttons.Count <= n)
            {
                part1 = buttons.ToArray();
                part2 = new RibbonButton[0];
                return;
            }
            part1 = ArrayUtils.SubArray(buttons, 0, n);
            part2 = ArrayUtils.SubArray(buttons, n, buttons.Count);
        }

        private static void AddRemainingButtons(IEnumerable<RibbonButton> buttons, ItemsControl rg)
        {
            foreach (RibbonButton b in buttons)
            {
                rg.Items.Add(b);
            }
        }

        /// <summary>
        /// Adds a dropdown labelled header to the group and fills it with one item per active
        /// activity; the returned list holds only the quick-launch buttons, which the caller places
        /// separately.
        /// </summary>
        public static List<RibbonButton> AddToSubMenu(string header, RibbonGroup rg, IEnumerable<IActivity> activities, RoutedEventHandler click)
        {
            var rmb = new RibbonMenuButton
            {
                Label = header,
                Width = ribbonMenuWidth,
                Height = ribbonItemHeight,
                HorizontalContentAlignment = HorizontalAlignment.Left,
                ToolTipTitle = header,
                ContextMenu = null
            };
            // The dropdown is added before its items, so it still appears, empty, when none of the
            // activities is active.
            rg.Items.Add(rmb);
            var addedButtons = new List<RibbonButton>();
            foreach (IActivity plugin in activities)
            {
                RibbonButton b = AddActivity(plugin, click, rg, rmb);
                if (b != null)
                    addedButtons.Add(b);
            }
            return addedButtons;
        }

        // returns button if one was added
        public static RibbonButton AddActivity(IActivity activity, RoutedEventHandler click, RibbonGroup rg, RibbonMenuButton rmb)
        {
            if (!activity.IsActive)
                return null;
            BitmapSource bitmap = WpfUtils.LoadBitmap(activity.DisplayImage);
            var sp = new StackPanel {Orientation = Orientation.Horizontal};
            // The name TextBlock must stay the first child of the header panel, because GetName
            // reads Children[0] to find the plugin.
            sp.Children.Add(new TextBlock{Text = activity.Name});
            // A help button is shown only when the activity has a Url.
            if (!string.IsNullOrEmpty(activity.Url))
            {
                var helpButton = new RibbonButton
                {
                    Width = 22,
                    Height = 22,
                    SmallImageSource = WpfUtils.GetHelpBitmap(),
                    Margin = new Thickness(2,0,0,0)
                };
                helpButton.Click += (sender, args) =>
                {
                    // Url is read again at click time, with a fixed fallback when it is empty;
                    // Process.Start hands the address to the system's default handler.
                    Process.Start(string.IsNullOrEmpty(activity.Url) ? "http://google.com" : activity.Url);
                };
                sp.Children.Add(helpButton);
            }
            var buttonMenu = new RibbonMenuItem
            {
                Header = sp,
                ToolTipTitle = activity.Name,
                ToolTipDescription = activity.Description,
                ImageSource = bitmap,
                ToolTipImageSource = bitmap,
                ContextMenu = null
            };
            buttonMenu.Click += click;
            // With no dropdown given, as for uploads and exports, the menu item is built but
            // placed nowhere.
            if (rmb != null)
            {
                rmb.Items.Add(buttonMenu);
            }
            // Activities without a button are reached only through their menu item.
            if (!activity.HasButton)
                return null;
            buttonMenu.Icon = activity.DisplayImage;
            // The square button shows only the image; the name lives in ToolTipTitle, which is
            // also what GetName reads when it is clicked.
            var rb = new RibbonButton
            {
                ToolTipTitle = activity.Name,
                ToolTipDescription = activity.Description,
                Width = ribbonItemHeight,
                Height = ribbonItemHeight,
                SmallImageSource = bitmap,
                ToolTipImageSource = bitmap,
                ContextMenu = null
            };
            rb.Click += click;
            return rb;
        }

        private void AddVisualizations(IVisualization[] visualizations)
        {
        }

        // returns null if cancel
        public static Parameters GetParameters(IExport export, InternalData mdata)
        {
            // Every GetParameters overload follows one pattern: an error string from building the
            // parameters is shown and gives null, an empty parameter set is returned without a
            // dialog, and a dialog that is not confirmed gives null.
            string errString = null;
            // Export parameters are built by the data object, so they can depend on the data set
            // being exported.
            Parameters param = mdata.GetExportParameters(export, ref errString);
            if (errString != null)
            {
                MessageBox.Show(errString);
                return null;
            }
            if (param.Count > 0)
            {
                var pw = new ParameterWindow(param, export.Name, export.Description)
                {
                    Icon = WpfUtils.LoadBitmap(Properties.Resources.Perseus)
                };
                if (pw.ShowDialog() != true)
                {
                    return null;
                }
            }
            return param;
        }

        // returns null if cancel
        public static Parameters GetParameters(IUpload upload, string file)
        {
            string errString = null;
            // Upload parameters come from the plugin alone, as there is no input data yet.
            Parameters param = upload.GetParameters(ref errString);
            if (errString != null)
            {
                MessageBox.Show(errString);
                return null;
            }
            if (param.Count > 0)
            {
                var pw = new ParameterWindow(param, upload.Name, upload.Description)
                {
                    Icon = WpfUtils.LoadBitmap(Properties.Resources.Perseus)
                };
                if (!string.IsNullOrEmpty(file))
                {
                    var targets = param.GetDropTargets();
                    // Parameter sets with no drop target ignore the file.
                    if (targets.Length > 0)
                        targets[0].Drop(file);
                }
                if (pw.ShowDialog() != true)
                {
                    return null;
                }
            }
            return param;
        }

        // returns null if cancel
        public static Parameters GetParameters(IProcessing processing, InternalData mdata)
        {
            string errString = null;
            Parameters param = mdata.GetProcessingParameters(processing, ref errString);
            if (errString != null)
            {
                MessageBox.Show(errString);
                return null;
            }
            if (param.Count > 0)
            {
                var pw = new ParameterWindow(param, processing.Name, processing.Description, processing.HelpOutput, processing.HelpSupplTables)
                {
                    Icon = WpfUtils.LoadBitmap(Properties.Resources.Perseus)
                };
                if (pw.ShowDialog() != true)
                {
                    return null;
                }
            }
            return param;
        }

        // returns null if cancel
        public static Parameters GetParameters(IToMatrix processing, InternalData mdata)
        {
            string errString = null;
            Parameters param = mdata.GetToMatrixParameters(processing, ref errString);
            if (errString != null)
            {
                MessageBox.Show(errString);
                return null;
            }
            if (param.Count > 0)
            {
                var pw = new ParameterWindow(param, processing.Name, processing.Description, processing.HelpOutput, processing.HelpSupplTables)
                {
                    Icon = WpfUtils.LoadBitmap(Properties.Resources.Perseus)
                };
                if (pw.ShowDialog() != true)
                {
                    return null;
                }
            }
            return param;
        }

        // returns null if cancel
        public static Parameters GetParameters(IFromMatrix fromMatrix, MatrixData mdata, InternalData dataOut)
        {
            string errString = null;
            Parameters param = dataOut.GetFromMatrixParameters(mdata, fromMatrix, ref errString);
            if (errString != null)
            {
                MessageBox.Show(errString);
                return null;
            }
            if (param.Count > 0)
            {
                var pw = new ParameterWindow(param, fromMatrix.Name, fromMatrix.Description, fromMatrix.HelpOutput, fromMatrix.HelpSupplTables)
                {
                    Icon = WpfUtils.LoadBitmap(Properties.Resources.Perseus)
                };
                if (pw.ShowDialog() != true)
                {
                    return null;
                }
            }
            return param;
        }

        // returns null if cancel
        public static Parameters GetParameters(IMultiProcessing processing, InternalData[] mdata)
        {
            if (mdata.Length == 0)
            {
                MessageBox.Show("No input data.");
                return null;
            }
            string errString = null;
            // The first data set builds the parameters for the whole input array.
            Parameters param = mdata[0].GetMultiProcessingParameters(mdata, processing, ref errString);
            if (errString != null)
            {
                MessageBox.Show(errString);
                return null;
            }
            if (param.Count > 0)
            {
                var pw = new ParameterWindow(param, processing.Name, processing.Description, processing.HelpOutput, processing.HelpSupplTables)
                {
                    Icon = WpfUtils.LoadBitmap(Properties.Resources.Perseus)
                };
                if (pw.ShowDialog() != true)
                {
                    return null;
                }
            }
            return param;
        }

        // returns null if cancel
        public static Parameters GetParameters(IAnalysis analysis, InternalData mdata)
        {
            string errString = null;
            Parameters param = mdata.GetAnalysisParameters(analysis, ref errString);
            if (errString != null)
            {
                MessageBox.Show(errString);
                return null;
            }
            if (param.Count > 0)
            {
                var pw = new ParameterWindow(param, analysis.Name, analysis.Description)
                {
                    Icon = WpfUtils.LoadBitmap(Properties.Resources.Perseus)
                };
                if (pw.ShowDialog() != true)
                {
                    return null;
                }
            }
            return param;
        }

        /// <summary>
        /// Converts the active matrix tab into a new data set of the given type; nothing happens
        /// unless a matrix tab is active or when the dialog is cancelled.
        /// </summary>
        private void FromMatrix(IFromMatrix fromMatrix, DataType2 type)
        {
            var selectedChild = MultiTabControl.ActiveChild;
            if (selectedChild == null)
                return;
            var matrixControl = (DataMainControl)selectedChild;
            if (matrixControl.DataType != DataType2.Matrix)
                return;

            var mdata = (MatrixData)matrixControl.Data;
            // The empty output is created before asking for parameters, because GetParameters
            // builds them from it.
            InternalData dataOut = InternalData.CreateNewInstance(type);
            Parameters param = GetParameters(fromMatrix, mdata, dataOut);
            if (param == null)
                return;

            // Completion and redraw callbacks go through Dispatcher.Invoke because they may be
            // called from the thread that runs the node.
            var node = workflowModel.AddFromMatrix(
                mdata, fromMatrix, param,
                (data, suppl) => AddNewData(data, suppl),
                () => Dispatcher.Invoke(new Action(() => workflowPanel.Invalidate(true))), settings,
                SetStatusString, SetProgress, ShowMessage, type, dataOut);
            // The node is drawn before it starts, so it is visible while running.
            workflowPanel.Invalidate(true);
            ThreadControl.Run(node);
        }

        /// <summary>
        /// Runs a processing plugin on the active tab; a tab of a different type than the ribbon
        /// tab that was clicked makes this a silent no-op.
        /// </summary>
        private void Processing(IProcessing processing, DataType2 type)
        {
            var sel = MultiTabControl.ActiveChild;
            if (sel == null)
                return;
            var selectedMatrixControl = (DataMainControl)sel;
            if (selectedMatrixControl.DataType != type)
                return;

            var mdata = selectedMatrixControl.Data;
            Parameters param = GetParameters(processing, mdata);
            if (param == null)
                return;

            // New data from the run arrives through AddNewData, which creates its tab on the UI
            // thread.
            var node = workflowModel.AddProcessing(
                mdata, processing, param,
                (data, suppl) => AddNewData(data, suppl),
                () => Dispatcher.Invoke(new Action(() => workflowPanel.Invalidate(true))), settings,
                SetStatusString, SetProgress, ShowMessage, type);
            workflowPanel.Invalidate(true);
            ThreadControl.Run(node);
        }

        /// <summary>
        /// Same flow as Processing, for activities that turn the active tab's data into a matrix.
        /// </summary>
        private void ToMatrix(IToMatrix processing, DataType2 type)
        {
            var sel = MultiTabControl.ActiveChild;
            if (sel == null)
                return;
            var selectedMatrixControl = (DataMainControl)sel;
            if (selectedMatrixControl.DataType != type)
                return;

            var mdata = selectedMatrixControl.Data;
            Parameters param = GetParameters(processing, mdata);
            if (param == null)
                return;

            var node = workflowModel.AddToMatrix(
                mdata, processing, param,
                (data, suppl) => AddNewData(data, suppl),
                () => Dispatcher.Invoke(new Action(() => workflowPanel.Invalidate(true))), settings,
                SetStatusString, SetProgress, ShowMessage, type);
            workflowPanel.Invalidate(true);
            ThreadControl.Run(node);
        }   

        /// <summary>
        /// Same flow as Processing, except an export produces no data, so no new-data callback is
        /// passed.
        /// </summary>
        private void Export(PerseusApi.Generic.IExport export, DataType2 type)
        {
            var sel = MultiTabControl.ActiveChild;
            if (sel == null)
                return;
            var selectedMatrixControl = (DataMainControl)sel;
            if (selectedMatrixControl.DataType != type)
                return;

            var mdata = selectedMatrixControl.Data;

            Parameters param = GetParameters(export, mdata);
            if (param == null)
                return;

            var node = workflowModel.AddExport(
                mdata, export, param,
                () => Dispatcher.Invoke(new Action(() => workflowPanel.Invalidate(true))),
                settings, SetStatusString, SetProgress, ShowMessage);
            workflowPanel.Invalidate(true);
            ThreadControl.Run(node);
        }

        /// <summary>
        /// Uploads need no active tab; file is null for ribbon clicks and the dropped or start-up
        /// path otherwise.
        /// </summary>
        private void Upload(IUpload upload, InternalData data, string file)
        {
            Parameters param = GetParameters(upload, file);
            if (param == null)
                return;
            // ProcessInfo is built here and passed to the model, unlike the other activities,
            // which pass settings and callbacks instead.
            var pi = new ProcessInfo(settings, SetStatusString, SetProgress);
            var node = workflowModel.AddUpload(
                pi, data, upload, param,
                (newData, suppl) => AddNewData(newData, suppl),
                () => Dispatcher.Invoke(new Action(() => workflowPanel.Invalidate(true))),
                ShowMessage);

            workflowPanel.Invalidate(true);
            ThreadControl.Run(node);
        }


        /// <summary>
        /// Needs a selected data node of the type in the graph and an active tab of the same type;
        /// missing either makes this a silent no-op.
        /// </summary>
        private void Analysis(IAnalysis analysis, DataType2 type)
        {
            if (workflowModel.GetSelectedDataNodes(type).Length == 0)
            {
                return;
            }
            var sel = MultiTabControl.ActiveChild;
            if (sel == null)
                return;
            var matrixControl = (DataMainControl)sel;
            
            if (matrixControl.DataType != type)
                return;
            // Taken before the run, this count is the index the new result will get, e.g. a tab
            // with 2 results gives the new one index 2, matching the index FillSessionInfo uses
            // for restored results.
            int resultCount = matrixControl.ResultCount;
            var mdata = matrixControl.Data;
            Parameters param = GetParameters(analysis, mdata);
            if (param == null)
                return;

            // Runs when the analysis finishes; it marshals to the UI thread to repaint the graph
            // and attach the result to the tab it started from.
            var act = new Action<IAnalysisResult>(delegate(IAnalysisResult result)
            {
                Dispatcher.Invoke(new Action(delegate
                {
                    workflowPanel.Invalidate(true);
                    // The data node is looked up when the result control hands back data, not now,
                    // so the current node of that id and type is used.
                    matrixControl.SetResultControl(result, data => SetResultControl(data, workflowModel.GetDataNode(mdata.Id, type), resultCount));
                }));
            });
            var node = workflowModel.AddAnalysis(
                mdata, analysis, param, act,
                () => Dispatcher.Invoke(new Action(() => workflowPanel.Invalidate(true))),
                settings, SetStatusString, SetProgress, ShowMessage, type);
            workflowPanel.Invalidate(true);
            ThreadControl.Run(node);
        }

        /// <summary>
        /// Checks that at least one tab of the type is open, then opens the input window with the
        /// graph's selected data nodes; the run itself starts later from ContinueMultiProcessing.
        /// </summary>
        private void MultiProcessing(IMultiProcessing processing, DataType2 type)
        {
            var dataControls = MultiTabControl.Children;
            var dataList = new List<InternalData>();
            foreach (var dcontrol in dataControls)
            {
                var mdcontrol = (DataMainControl)dcontrol;
                if (mdcontrol.DataType == type)
                    dataList.Add(mdcontrol.Data);
            }
            if (dataList.Count < 1)
            {
                ShowMessage("There is no suitable data.");
                return;
            }
            StartMultiProcessingInputForm(processing, type, workflowModel.GetSelectedDataNodes(type));
        }

        /// <summary>
        /// The window is reused across calls and re-initialised each time, restored if minimized,
        /// and kept on top so it stays in front of this window.
        /// </summary>
        private void StartMultiProcessingInputForm(IMultiProcessing processing, DataType2 type, DataNode[] dataNodes)
        {
            if (multiProcessingWindow == null)
            {                
                multiProcessingWindow = new MultiProcessingInputWindow();
            }
            multiProcessingWindow.Init(processing, type, dataNodes, this);
            if (multiProcessingWindow.WindowState == WindowState.Minimized)
                multiProcessingWindow.WindowState = WindowState.Normal;
            multiProcessingWindow.Show();
            
            multiProcessingWindow.Topmost = true;
            multiProcessingWindow.Focus();
        }

        /// <summary>
        /// Called back by the multi-processing window with the chosen input names; maps them to tab
        /// data, asks for parameters and starts the node.
        /// </summary>
        internal void ContinueMultiProcessing(IMultiProcessing processing, string[] names, DataType2 type)
        {
            InternalData[] mdata = GetMultiProcessingData(names, type);
            Parameters param = GetParameters(processing, mdata);
            if (param == null)
                return;
            var node = workflowModel.AddMultiProcessing(
                mdata, processing, param,
                (data, suppl) => AddNewData(data, suppl),
                () => Dispatcher.Invoke(new Action(() => workflowPanel.Invalidate(true))),
                settings, SetStatusString, SetProgress, ShowMessage, type);
            workflowPanel.Invalidate(true);
            ThreadControl.Run(node);
        }

        /// <summary>
        /// Fills one slot per requested name with the tab data of that name and type; e.g. names
        /// ["A","B","A"] put data A in slots 0 and 2 and data B in slot 1.
        /// </summary>
        private InternalData[] GetMultiProcessingData(IList<string> names, DataType2 type)
        {
            var map = NameToIndex(names);
            var dataControls = MultiTabControl.Children;
            var mdata = new InternalData[names.Count];
            foreach (var control in dataControls)
            {
                var dataControl = (DataMainControl)control;
                if (dataControl.DataType != type)
                    continue;
                InternalData data = dataControl.Data;
                if (!map.ContainsKey(data.Name))
                    continue;
                // A name listed twice fills every slot it appears in; a name with no matching tab
                // leaves its slot null.
                foreach (int ind in map[data.Name])
                {
                    mdata[ind] = data; 
                }
            }
            return mdata;
        }

        /// <summary>
        /// Maps each name to all positions where it occurs, so repeated names are kept rather than
        /// rejected.
        /// </summary>
        private static Dictionary<string, List<int>> NameToIndex(IList<string> names)
        {
            var map = new Dictionary<string, List<int>>();
            for (int i = 0; i < names.Count; i++)
            {
                if (!map.ContainsKey(names[i]))
                    map.Add(names[i], new List<int>());
                map[names[i]].Add(i);
            }
            return map;
        }

        /// <summary>
        /// Called when an analysis result produces data: the data gets its own tab and the model
        /// adds it as derived from result resultIndex of inNode.
        /// </summary>
        private void SetResultControl(InternalData data, DataNode inNode, int resultIndex)
        {
            AddNewData(data, false);
            workflowModel.AddDataFromAnalysis(data, inNode, resultIndex);
        }

        private void SetStatusString(string text)
        {
            // Label updates are marshalled to the UI thread, so workers may call this;
            // Func<string> fits because the assignment expression yields the text.
            Dispatcher.Invoke(new Func<string>(() => StatusLabel.Text = text));
        }

        private void SetProgress(int value)
        {
            // Any exception from the invoke is ignored, so a failed progress update doesn't reach
            // the caller.
            try
            {
                Dispatcher.Invoke<double>(() => ProgressBar1.Value = value);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Creates the tab for new data on the UI thread, so it can be called from worker threads.
        /// </summary>
        private void AddNewData(InternalData data, bool suppl)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                var mc = new DataMainControl(data);
                mc.SetStatusLabel(SetStatusString);
                mc.Margin = new Thickness(0);
                mc.Padding = new Thickness(0);
                // The name is the type name followed by the id, e.g. type name "Matrix" and id 3
                // give "Matrix3"; it is written back to the data and is what
                // GetMultiProcessingData matches on.
                string name = String.Concat(data.TypeName, data.Id);
                data.Name = name;
                // Tab color comes from the data type, not from a workflow node as when a session
                // is restored.
                System.Drawing.Color col = PerseusConstants.GetFillColor(mc.DataType);
                MultiTabControl.AddControl(mc, name, new SolidColorBrush(System.Windows.Media.Color.FromArgb(col.A, col.R, col.G, col.B)));

            }));
        }

        private void ShowMessage(string message)
        {
            // Shown modally on the UI thread with this window as owner, so workers can report
            // messages through it.
            Dispatcher.Invoke<MessageBoxResult>(() => MessageBox.Show(this, message));
        }

        private void ReLayoutButton_OnClick(object sender, RoutedEventArgs e)
        {
            workflowModel.Relayout();
            workflowPanel.Invalidate(true);
        }

        private void StopButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The model gets one callback for plain messages and one that returns true when the
            // user confirms with OK.
            workflowModel.CancelSelectedActivity(
                x => MessageBox.Show(x),
                x =>  MessageBox.Show(x, "Please confirm...", MessageBoxButton.OKCancel) == MessageBoxResult.OK);
            workflowPanel.Invalidate(true);
        }

        private void RemoveNodesButton_OnClick(object sender, RoutedEventArgs e)
        {
            // RemoveControl is passed so the model can close the tabs of the data nodes it
            // removes.
            workflowModel.RemoveSelectedNodes(
                x => MessageBox.Show(x),
                MultiTabControl.RemoveControl,
                x => MessageBox.Show(x, "Please confirm...", MessageBoxButton.OKCancel) == MessageBoxResult.OK);
            workflowPanel.Invalidate(true);
        }

        /// <summary>
        /// Extends the selection to nodes downstream of it, then repaints.
        /// </summary>
        private void CompleteDownstreamButton_OnClick(object sender, RoutedEventArgs e)
        {
            workflowModel.CompleteSelectionDownstream();
            workflowPanel.Invalidate(true);
        }

        /// <summary>
        /// Extends the selection to nodes upstream of it, then repaints.
        /// </summary>
        private void CompleteUpstreamButton_OnClick(object sender, RoutedEventArgs e)
        {
            workflowModel.CompleteSelectionUpstream();
            workflowPanel.Invalidate(true);
        }

        private void ExportGraphicsButton_OnClick(object sender, RoutedEventArgs e)
        {
            Printing.Print(workflowPanel, "Workflow", workflowPanel.Width, workflowPanel.Height);
        }

        /// <summary>
        /// Saves under a chosen path; on success the title follows the new file name and later
        /// plain Saves go to the same folder.
        /// </summary>
        private void SaveAsMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog { Filter = "Stored perseus session (*.sps)|*.sps", FileName = fileName };
            bool? ret = sfd.ShowDialog();
            if (ret == true)
            {
                string path = sfd.FileName;
                SaveSession(path);
                string rawName = Path.GetFileNameWithoutExtension(path);
                // The title is rebuilt only when the name actually changed.
                if (!rawName.Equals(fileName))
                {
                    fileName = rawName;
                    SetTitle();
                }
                folderPath = Path.GetDirectoryName(path);
            }
        }

        private void SetTitle()
        {
            Title = fileName + "  -  Perseus";
        }

        /// <summary>
        /// Loads a chosen session; the name and folder change only if LoadSession returns true, so
        /// a failed read or a declined discard keeps the old name.
        /// </summary>
        private void OpenMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            var ofd = new OpenFileDialog { Filter = "Stored perseus session (*.sps)|*.sps" };
            bool? ret = ofd.ShowDialog();
            if (ret == true)
            {
                string path = ofd.FileName;
                if (!LoadSession(path))
                    return;
                string rawName = Path.GetFileNameWithoutExtension(path);
                if (!rawName.Equals(fileName))
                {
                    fileName = rawName;
                    SetTitle();
                }
                folderPath = Path.GetDirectoryName(path);
            }
        }

        /// <summary>
        /// Saves to folderPath/fileName.sps, e.g. fileName "Run1" writes Run1.sps in the last used
        /// folder; without a valid folder it behaves as Save As.
        /// </summary>
        private void SaveMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            if (!Directory.Exists(folderPath))
            {
                SaveAsMenuItem_OnClick(sender, e);
            }
            else
            {
                string saveFileName = fileName;
                // The check ignores case, so a name already ending in ".SPS" is used as it is.
                if (!saveFileName.ToLower().EndsWith(".sps"))
                    saveFileName += ".sps";
                string docPath = Path.Combine(folderPath, saveFileName);
                SaveSession(docPath);
            }
        }

        private void CloseMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // Passing null resets the session after the discard prompt; fileName and folderPath
            // are kept.
            FillSessionInfo(null);
        }

        private void NewWindowMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            PerseusUtil.StartNewInstance();
        }

        private void ExitMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Renames the session; the query window opens 27 pixels below the button's top-left corner
        /// in screen coordinates. Only fileName changes, so the next Save writes the new name into
        /// the same folder.
        /// </summary>
        private void RenameButton_OnClick(object sender, RoutedEventArgs e)
        {
            var sqf = new StringQueryWindow(fileName);
            var p = RenameButton.PointToScreen(new Point(0,0));
            sqf.Top = p.Y + 27;
            sqf.Left = p.X;
            var ret = sqf.ShowDialog();
            if (ret == true)
            {
                fileName = sqf.Value;
                SetTitle();
            }
        }

        private void MinMaxButton_OnClick(object sender, RoutedEventArgs e)
        {
            Ribbon1.IsMinimized = !Ribbon1.IsMinimized;
        }

        private void HelpMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            Help();
        }

        private void PerseusMainWindow_OnClosing(object sender, CancelEventArgs e)
        {
            // Answering No cancels the close; Yes aborts all running work in the model before the
            // window closes.
            MessageBoxResult dr = MessageBox.Show("Do you really want to exit?", "Please confirm...", MessageBoxButton.YesNo);
            if (dr == MessageBoxResult.No)
            {
                e.Cancel = true;
                return;
            }
            e.Cancel = false;
            workflowModel.Abort();
        }

        /// <summary>
        /// Loads tab- or comma-separated text from the clipboard as a new matrix and adds a
        /// finished load node and its data node to the graph by hand, without running an activity.
        /// </summary>
        private void CommandBindingPasteExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            string tableText = Clipboard.GetText();
            var param = new Parameters(new PerseusPasteMatrixParam("Load", tableText));
            var pw = new ParameterWindow(param, "Load", "", "", new List<string>())
            {
                Icon = WpfUtils.LoadBitmap(Properties.Resources.Perseus)
            };
            if (pw.ShowDialog() == true)
            {
                var matrixParam = (PerseusPasteMatrixParam)param.GetParam("Load");
                // The delimiter is guessed from the text: comma when it looks like CSV, tab
                // otherwise.
                char delim = PerseusPasteMatrixControl.GuessCsv(tableText) ? ',' : '\t';
                // The text is read three times, for column names, row count and data, and each
                // pass needs a fresh stream because a StreamReader can't be rewound.
                Stream stream = PerseusPasteMatrixControl.ToStream(tableText);
                var reader = new StreamReader(stream);
                var dict = new Dictionary<string, string[]>();
                // Column names are read with the same comment-prefix rules as file loading; dict
                // collects extra header information for LoadMatrixData.
                string[] colNames = TabSep.GetColumnNames(reader, 0, PerseusUtils.commentPrefix,
                    PerseusUtils.commentPrefixExceptions, dict, delim);
                reader.Close();

                stream = PerseusPasteMatrixControl.ToStream(tableText);
                reader = new StreamReader(stream);
                int rowCount = TabSep.GetRowCount(reader, 0, PerseusUtils.commentPrefix, PerseusUtils.commentPrefixExceptions);
                reader.Close();

                int[] expressionColumnIndices = matrixParam.ExpressionColumnIndices;
                int[] categoryColumnIndices = matrixParam.CategoryColumnIndices;
                int[] numericalColumnIndices = matrixParam.NumericalColumnIndices;
                int[] textColumnIndices = matrixParam.TextColumnIndices;
                int[] multiNumericalColumnIndices = matrixParam.MultiNumericalColumnIndices;

                var internalData = (MatrixData)InternalData.CreateNewInstance(DataType2.Matrix);
                stream = PerseusPasteMatrixControl.ToStream(tableText);
                var tr = new StreamReader(stream);
                var pi = new ProcessInfo(settings, SetStatusString, SetProgress);
                // Loads the pasted table into internalData using the column roles chosen in the
                // dialog; "Clipboard" is passed as the source name.
                PerseusUtils.LoadMatrixData(
                    dict, expressionColumnIndices, categoryColumnIndices, 
                    numericalColumnIndices, textColumnIndices, multiNumericalColumnIndices, 
                    pi, colNames, internalData, tr,
                    rowCount, "Clipboard", delim, true);

                // The load node is placed at (30,30) with empty parameters and marked Done, since
                // the data is already loaded.
                var loadNode = internalData.CreateLoadNode(0);
                loadNode.parameters = new Parameters();
                loadNode.x = 30;
                loadNode.y = 30;
                loadNode.name = "From clipboard";
                workflowModel.AddNode(loadNode);
                loadNode.EnsureOutput(0);
                loadNode.processInfo = pi;
                loadNode.status = ActivityNodeStatus.Done;
                var node = internalData.CreateDataNode();
                node.x = loadNode.x;
                // The data node goes directly below the load node with a 19-pixel gap.
                node.y = loadNode.y + loadNode.Height + 19;
                WorkflowEdge workflowEdge = internalData.CreateWorkflowEdge();
                // The edge is linked from both ends, output 0 of the load node to input 0 of the
                // data node, before both nodes and the edge are added to the model.
                loadNode.AddEdgeToOutput(workflowEdge, 0);
                workflowEdge.fromNode = loadNode;
                workflowEdge.fromOutputIndex = 0;
                workflowEdge.toNode = node;
                workflowEdge.toInputIndex = 0;
                node.SetEdgeToInput(workflowEdge, 0);
                node.EnsureOutput(0);
                workflowModel.AddNode(node);
                workflowModel.edges.Add(workflowEdge);
                // The tab is created after the graph holds the node, so selecting it finds a
                // matching data node.
                AddNewData(internalData, false);
            }
        }

        private void HelpButton_OnClick(object sender, RoutedEventArgs e)
        {
            Help();
        }

        private static void Help()
        {
            // Opens the documentation page through NetworkingUtils.
            NetworkingUtils.TryOpenUrl("http://www.analysis-docs.example/doc.html");
        }

        private void ProgressBar1_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the progress bar forces a full garbage collection.
            GC.Collect();
        }

        /// <summary>
        /// Looks up tab data by type and id through MultiTabControl, for use by other classes of
        /// the assembly.
        /// </summary>
        internal InternalData GetData(DataType2 dataType, int id)
        {
            return MultiTabControl.GetData(dataType, id);
        }

        /// <summary>
        /// Returns the tab for a data set, found by type and id.
        /// </summary>
        internal TabItem GetTabItem(DataType2 dataType, int id)
        {
            return MultiTabControl.GetTabItem(dataType, id);
        }

        private void AnnotationMenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            // Shown modally, so the main window waits until it closes.
            new DownloadAnnotationWindow().ShowDialog();
        }
    }
}
