/*
 * Abstract base for every kind of data the program handles. It holds shared metadata (id, name,
 * description, origin, creation time and user). It offers two factories that map a type enum value
 * to a concrete subclass. It also declares the members each subclass must supply: workflow nodes,
 * deferred load, export, processing and analysis actions, parameter sets, a display control, and
 * cloning. The constructor stamps the current user and time, and FillClone copies the metadata
 * from one instance onto another.
 */
using BaseLib.Param;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusLib.Data.Document;
using PerseusLib.Data.Imaging;
using PerseusLib.Data.Matrix;
using PerseusLib.Data.Movie;
using PerseusLib.Data.Network;
using PerseusLib.Data.Sequence;
using PerseusLib.Data.Structure;
using PerseusLib.Workflow;
using System;
using System.Drawing;
using System.Windows;

namespace PerseusLib.Data
{
    [Serializable]
    public abstract class InternalData : IData
    {
        /// <summary>
        /// The base constructor leaves id at its default of 0, and FillClone does not copy it.
        /// </summary>
        private int id;
        private string name;
        private string description;
        private string origin;
        private DateTime creationDate;
        private string user;

        public int Id { get { return id; } set { id = value; } }
        public string Name { get { return name; } set { name = value; } }
        public string Description { get { return description; } set { description = value; } }
        public string Origin { get { return origin; } set { origin = value; } }
        public DateTime CreationDate { get { return creationDate; } set { creationDate = value; } }
        public string User { get { return user; } set { user = value; } }
        /// <summary>
        /// Each subclass reports its own DataType2 value, which is the enum that the static factory
        /// below switches on.
        /// </summary>
        public abstract DataType2 DataType2 { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="InternalData"/> class.
        /// </summary>
        protected InternalData()
        {
            // Every new instance, including those made by the factories, starts with the
            // operating-system user name and the local time. FillClone later overwrites both with
            // the source object's values.
            this.User = Environment.UserName;
            this.CreationDate = DateTime.Now;
        }

        /// <summary>
        /// Creates new instance.
        /// </summary>
        /// <param name="type">The data type.</param>
        /// <returns>A new custom instance.</returns>
        public IData CreateNewInstance(DataType type)
        {
            // This instance method ignores the object's own state. It covers only Matrix and
            // Document, so callers must expect null for Peptide and for every other value.
            switch (type)
            {
                case DataType.Matrix:
                    return new MatrixData();
                case DataType.Document:
                    return new DocumentData();
                case DataType.Peptide:
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Creates new instance.
        /// </summary>
        /// <param name="type">The data type.</param>
        /// <returns>A new custom instance.</returns>
        public static InternalData CreateNewInstance(DataType2 type)
        {
            // This static counterpart over DataType2 covers seven kinds and returns null for any
            // other value. For example, DataType2.Image yields a new ImageData already stamped
            // with the current user and time.
            switch (type)
            {
                case DataType2.Matrix:
                    return new MatrixData();
                case DataType2.Document:
                    return new DocumentData();
                case DataType2.Image:
                    return new ImageData();
                case DataType2.Network:
                    return new NetworkData();
                case DataType2.Sequence:
                    return new SequenceData();
                case DataType2.Structure:
                    return new StructureData();
                case DataType2.Movie:
                    return new MovieData();
                default:
                    return null;
            }
        }

        public abstract string TypeName { get; }

        public abstract IData CreateNewInstance();

        internal abstract Bitmap WorkflowImage { get; }
        internal abstract DataNode CreateDataNode();
        internal abstract ActivityNode CreateLoadNode(int numSupplTables);
        internal abstract ActivityNode CreateAnalysisNode();
        internal abstract ActivityNode CreateProcessingNode(int numSupplTables);
        internal abstract ActivityNode CreateFromMatrixNode(int numSupplTables);
        internal abstract ActivityNode CreateMultiProcessingNode(int numSupplTables);
        /// <summary>
        /// Load, processing and from-matrix work is deferred: each method returns a Func that, when
        /// run, produces the output matrices and documents as two arrays. Only the load variant is
        /// public.
        /// </summary>
        public abstract Func<Tuple<IMatrixData[], IDocumentData[]>> CreateLoadAction(IUpload upload, Parameters parameters, ProcessInfo pinfo);
        internal abstract Action CreateExportAction(IExport export, Parameters parameters, ProcessInfo pinfo);
        internal abstract Func<Tuple<IMatrixData[], IDocumentData[]>> CreateProcessingAction(IProcessing processing, Parameters parameters, ProcessInfo pinfo);
        internal abstract Func<Tuple<IMatrixData[], IDocumentData[]>> CreateFromMatrixAction(IMatrixData inData, IFromMatrix processing, Parameters parameters, ProcessInfo pinfo);
        /// <summary>
        /// The multi-processing variant receives all input objects together and also returns an
        /// InternalData alongside the two output arrays.
        /// </summary>
        internal abstract Func<Tuple<InternalData, IMatrixData[], IDocumentData[]>> CreateMultiProcessingAction(IMultiProcessing processing, InternalData[] data, Parameters parameters, ProcessInfo pinfo);
        internal abstract Func<IAnalysisResult> CreateAnalysisAction(IAnalysis analysis, Parameters parameters, ProcessInfo pinfo);
        internal abstract ActivityNode CreateExportNode();
        internal abstract WorkflowEdge CreateWorkflowEdge();

        /// <summary>
        /// Each getter takes errorString by reference so that an implementation can pass back a
        /// message together with the returned Parameters.
        /// </summary>
        public abstract Parameters GetExportParameters(IExport export, ref string errorString);
        public abstract Parameters GetProcessingParameters(IProcessing processing, ref string errorString);
        public abstract Parameters GetToMatrixParameters(IToMatrix processing, ref string errorString);
        public abstract Parameters GetFromMatrixParameters(IMatrixData input, IFromMatrix processing, ref string errorString);
        public abstract Parameters GetMultiProcessingParameters(InternalData[] inputData, IMultiProcessing processing, ref string errorString);
        public abstract Parameters GetAnalysisParameters(IAnalysis analysis, ref string errorString);

        /// <summary>
        /// The out delegate lets the caller build the view once and push data into it later through
        /// setData.
        /// </summary>
        internal abstract UIElement CreateControl(out Action<IData> setData);
        public abstract object Clone();
        public abstract void Dispose();
        public abstract void Clear();

        /// <summary>
        /// Copies name, description, origin, creation date and user from idataOrig to idataClone.
        /// Id is not among the copied fields.
        /// </summary>
        protected void FillClone(InternalData idataOrig, InternalData idataClone)
        {
            idataClone.Name = idataOrig.Name;
            idataClone.Description = idataOrig.Description;
            idataClone.Origin = idataOrig.Origin;
            idataClone.CreationDate = idataOrig.CreationDate;
            idataClone.User = idataOrig.User;
        }
    }
}
