/*
 * Lets movie data take part in the workflow graph. It supplies the colours and node kinds used to
 * draw movie steps, and it binds generic export, processing, upload and analysis plugins to this
 * instance by casting them to their movie-specific interfaces. Most run actions are returned as
 * delegates, so the plugin call and its cast happen only when the delegate is invoked. The
 * processing-style delegates start with null supplementary tables and documents, pass them by ref
 * to the plugin, and return whatever the plugin left in them. Each instance gets its Id from a
 * static counter that is shared by every MovieData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using BaseLib.Param;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusLib.Api.MovieApi;
using PerseusLib.Workflow;

namespace PerseusLib.Data.Movie
{
    [Serializable]
    public class MovieData : InternalData, IMovieData
    {
        /// <summary>
        /// Pre-incremented in the constructor, so the first instance gets Id 1 and the next gets 2.
        /// Clone and CreateNewInstance also call the constructor, so they consume new Ids too.
        /// </summary>
        public static int serial = 0;
        public MovieData()
        {
            Id = ++serial;
        }
        /// <summary>
        /// Movie nodes created below copy this value into their DataType, which ties each node to
        /// this data kind.
        /// </summary>
        public override DataType2 DataType2 { get { return DataType2.Movie; } }

        public override string TypeName
        {
            get
            {
                return "movie";
            }
        }

        /// <summary>
        /// Movie data provides no workflow image.
        /// </summary>
        internal override Bitmap WorkflowImage
        {
            get
            {
                return null;
            }
        }

        internal override DataNode CreateDataNode()
        {
            return new DataNode(this)
            {
                FillColor = PerseusConstants.movieFillColor,
                LineColor = PerseusConstants.movieLineColor
            };
        }

        /// <summary>
        /// Load nodes use gold and light yellow. The processing, from-matrix and multi-processing
        /// nodes below share one green pair of colours.
        /// </summary>
        internal override ActivityNode CreateLoadNode(int numSupplTables)
        {
            return new LoadNode(numSupplTables)
            {
                LineColor = Color.Gold,
                FillColor = Color.LightYellow,
                DataType = DataType2
            };
        }

        internal override ActivityNode CreateProcessingNode(int numSupplTables)
        {
            return new ProcessingNode(numSupplTables)
            {
                FillColor = Color.FromArgb(255, 240, 255, 240),
                LineColor = Color.ForestGreen,
                DataType = DataType2
            };
        }

        internal override ActivityNode CreateFromMatrixNode(int numSupplTables)
        {
            return new FromMatrixNode(numSupplTables)
            {
                FillColor = Color.FromArgb(255, 240, 255, 240),
                LineColor = Color.ForestGreen,
                DataType = DataType2
            };
        }

        internal override ActivityNode CreateMultiProcessingNode(int numSupplTables)
        {
            return new MultiProcessingNode(numSupplTables)
            {
                FillColor = Color.FromArgb(255, 240, 255, 240),
                LineColor = Color.ForestGreen,
                DataType = DataType2
            };
        }

        /// <summary>
        /// The cast sits inside the lambda, so an export that does not implement IMovieExport fails
        /// only when the action runs, not when it is created.
        /// </summary>
        internal override Action CreateExportAction(IExport export, Parameters parameters, ProcessInfo pinfo)
        {
            return () => ((IMovieExport)export).Export(parameters, this, pinfo);
        }

        /// <summary>
        /// If the plugin leaves either ref array untouched, the tuple carries null for it.
        /// </summary>
        internal override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateProcessingAction(IProcessing processing, Parameters parameters, ProcessInfo pinfo)
        {
            return delegate
            {
                IMatrixData[] supplTables = null;
                IDocumentData[] documents = null;
                ((IMovieProcessing)processing).ProcessData(this, parameters, ref supplTables, ref documents, pinfo);
                return Tuple.Create(supplTables, documents);
            };
        }

        /// <summary>
        /// The input matrix is read and this movie is handed to the plugin as the target, in that
        /// argument order.
        /// </summary>
        internal override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateFromMatrixAction(IMatrixData inData, IFromMatrix processing, Parameters parameters, ProcessInfo pinfo)
        {
            return delegate
            {
                IMatrixData[] supplTables = null;
                IDocumentData[] documents = null;
                ((IMovieFromMatrix)processing).ProcessData(inData, this, parameters, ref supplTables, ref documents, pinfo);
                return Tuple.Create(supplTables, documents);
            };
        }

        /// <summary>
        /// Unlike the other actions, this one also returns a new data object made by the plugin.
        /// That object must derive from InternalData or the cast throws. The inputs are converted
        /// through CastData inside the delegate.
        /// </summary>
        internal override Func<Tuple<InternalData, IMatrixData[], IDocumentData[]>> CreateMultiProcessingAction(IMultiProcessing processing, InternalData[] data, Parameters parameters, ProcessInfo pinfo)
        {
            return delegate
            {
                IMatrixData[] supplTables = null;
                IDocumentData[] documents = null;
                var outputData = (InternalData)((IMovieMultiProcessing)processing).ProcessData(CastData(data), parameters, ref supplTables, ref documents, pinfo);
                return Tuple.Create(outputData, supplTables, documents);
            };
        }

        internal override ActivityNode CreateExportNode()
        {
            return new ExportNode
            {
                FillColor = Color.WhiteSmoke,
                LineColor = Color.Brown,
                DataType = DataType2
            };
        }

        public override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateLoadAction(IUpload upload, Parameters parameters, ProcessInfo pinfo)
        {
            return delegate
            {
                IMatrixData[] supplTables = null;
                IDocumentData[] documents = null;
                ((IMovieUpload)upload).LoadData(this, parameters, ref supplTables, ref documents, pinfo);
                return Tuple.Create(supplTables, documents);
            };
        }

        internal override WorkflowEdge CreateWorkflowEdge()
        {
            return new WorkflowEdge { DataType = DataType2.Movie };
        }

        internal override ActivityNode CreateAnalysisNode()
        {
            return new AnalysisNode
            {
                FillColor = Color.FromArgb(255, 0, 255, 240),
                LineColor = Color.ForestGreen,
                DataType = DataType2
            };
        }

        /// <summary>
        /// The getters below cast at once, so a plugin of the wrong kind throws here rather than
        /// later.
        /// </summary>
        public override Parameters GetExportParameters(IExport export, ref string errorString)
        {
            return ((IMovieExport)export).GetParameters(this, ref errorString);
        }

        public override Parameters GetProcessingParameters(IProcessing processing, ref string errorString)
        {
            return ((IMovieProcessing)processing).GetParameters(this, ref errorString);
        }

        public override Parameters GetToMatrixParameters(IToMatrix processing, ref string errorString)
        {
            return ((IMovieToMatrix)processing).GetParameters(this, ref errorString);
        }

        public override Parameters GetFromMatrixParameters(IMatrixData input, IFromMatrix processing, ref string errorString)
        {
            // Only the input matrix is passed; this movie instance is not given to the plugin.
            return ((IMovieFromMatrix)processing).GetParameters(input, ref errorString);
        }

        public override Parameters GetMultiProcessingParameters(InternalData[] inputData, IMultiProcessing processing, ref string errorString)
        {
            return ((IMovieMultiProcessing)processing).GetParameters(CastData(inputData), ref errorString);
        }

        internal override Func<IAnalysisResult> CreateAnalysisAction(IAnalysis analysis, Parameters parameters, ProcessInfo pinfo)
        {
            return () => ((IMovieAnalysis)analysis).AnalyzeData(this, parameters, pinfo);
        }

        public override Parameters GetAnalysisParameters(IAnalysis analysis, ref string errorString)
        {
            return ((IMovieAnalysis)analysis).GetParameters(this, ref errorString);
        }

        /// <summary>
        /// The copy receives a new Id from the constructor, and FillClone(this, movieData) is then
        /// applied to it.
        /// </summary>
        public override object Clone()
        {
            var movieData = new MovieData();
            FillClone(this, movieData);
            return movieData;
        }

        /// <summary>
        /// There is nothing for Dispose to release and nothing for Clear to reset.
        /// </summary>
        public override void Dispose()
        {
        }

        public override IData CreateNewInstance()
        {
            return new MovieData();
        }

        public override void Clear()
        {
        }

        /// <summary>
        /// The TextBlock starts empty. It shows a data object's Name only after the caller invokes
        /// the returned setData with that object.
        /// </summary>
        internal override UIElement CreateControl(out Action<IData> setData)
        {
            var control = new System.Windows.Controls.TextBlock();
            setData = data => control.Text = data.Name;
            return control;
        }

        /// <summary>
        /// Throws InvalidCastException if any element does not implement IMovieData. An empty list
        /// yields an empty array.
        /// </summary>
        private static IMovieData[] CastData(IList<InternalData> inputData)
        {
            var movieDatas = new IMovieData[inputData.Count];
            for (var i = 0; i < movieDatas.Length; ++i)
            {
                movieDatas[i] = (IMovieData)inputData[i];
            }
            return movieDatas;
        }
    }
}
