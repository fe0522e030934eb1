/*
 * Holds a sequence data set with per-sequence and per-site column lists, and adapts it to the
 * workflow by creating sequence-colored workflow nodes and building deferred delegates for load,
 * processing, export and analysis steps. Each delegate or parameter request casts the general
 * plugin object to its sequence-specific interface and passes this instance to it. Results come
 * back through ref arrays of matrix and document tables, which start as null and are returned in a
 * tuple. Each instance takes its Id from a static counter shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using BaseLib.Param;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusLib.Api.SequenceApi;
using PerseusLib.Workflow;

namespace PerseusLib.Data.Sequence {
	[Serializable]
	public partial class SequenceData : InternalData, ISequenceData {
		/// <summary>
		/// Shared by every SequenceData instance; the constructor increments it before reading, so
		/// the first instance gets Id 1 and each later one gets the next number.
		/// </summary>
		public static int serial;

		public SequenceData() {
			// Clone and CreateNewInstance both go through this constructor, so a copy never shares
			// its source's Id.
			Id = ++serial;
		}

		/// <summary>
		/// Reports 0 instead of throwing when Sequences has not been set.
		/// </summary>
		public int SequenceCount => Sequences == null ? 0 : Sequences.Count;
		public List<SequenceItem> Sequences { get; set; }

		public int SequenceCategoryColumnCount { get; private set; }
		public List<string> SequenceCategoryColumnNames { get; set; }
		/// <summary>
		/// The getter is private, so outside code can assign these category columns but cannot read
		/// them back through this property.
		/// </summary>
		public List<string[][]> SequenceCategoryColumns { private get; set; }
		public List<string> SequenceCategoryColumnDescriptions { get; set; }

		public void AddSequenceCategoryColumn(string name, string description, string[][] vals) { }


		public int SequenceNumericColumnCount { get; private set; }
		public List<string> SequenceNumericColumnNames { get; set; }
		public List<string> SequenceNumericColumnDescriptions { get; set; }
		public List<double[]> SequenceNumericColumns { get; set; }

		public void AddSequenceNumericColumn(string name, string description, double[] vals) { }


		public int SequenceStringColumnCount { get; private set; }
		public List<string> SequenceStringColumnNames { get; set; }
		public List<string> SequenceStringColumnDescriptions { get; set; }
		public List<string[]> SequenceStringColumns { get; set; }

		public void AddSequenceStringColumn(string name, string description, string[] vals) { }


		public int SeqeunceMultiNumericColumnCount { get; private set; }
		public List<string> SequenceMultiNumericColumnNames { get; set; }
		public List<string> SequenceMultiNumericColumnDescriptions { get; set; }
		public List<double[][]> SequenceMultiNumericColumns { get; set; }

		public void AddSequenceMultiNumericColumn(string name, string description, double[][] vals) { }


		public int SiteCategoryColumnCount { get; private set; }
		public List<string> SiteCategoryColumnNames { get; set; }
		public List<string> SiteCategoryColumnDescriptions { get; set; }


		public int SiteNumericColumnCount { get; private set; }
		public List<string> SiteNumericColumnNames { get; set; }
		public List<string> SiteNumericColumnDescriptions { get; set; }
		public List<double[]> SiteNumericColumns { get; set; }


		public int SiteStringColumnCount { get; private set; }
		public List<string> SiteStringColumnNames { get; set; }
		public List<string> SiteStringColumnDescriptions { get; set; }
		public List<string[]> SiteStringColumns { get; set; }


		public int SiteMultiNumericColumnCount { get; private set; }
		public List<string> SiteMultiNumericColumnNames { get; set; }
		public List<string> SiteMultiNumericColumnDescriptions { get; set; }
		public List<double[][]> SiteMultiNumericColumns { get; set; }


		public override DataType2 DataType2 => DataType2.Sequence;

		public override string TypeName => "sequence";

		internal override Bitmap WorkflowImage => null;

		/// <summary>
		/// Data nodes take their colors from shared constants, while the activity nodes below use
		/// fixed colors.
		/// </summary>
		internal override PerseusLib.Workflow.DataNode CreateDataNode() {
			return new PerseusLib.Workflow.DataNode(this) { FillColor = PerseusConstants.sequenceFillColor, LineColor = PerseusConstants.sequenceLineColor };
		}

		/// <summary>
		/// Every activity node is tagged with DataType2 (Sequence), which ties the node to this
		/// kind of data.
		/// </summary>
		internal override ActivityNode CreateLoadNode(int numSupplTables) {
			return new LoadNode(numSupplTables) { FillColor = Color.LightYellow, LineColor = Color.Gold, DataType = DataType2 };
		}

		internal override ActivityNode CreateProcessingNode(int numSupplTables) {
			return new ProcessingNode(numSupplTables) { FillColor = Color.FromArgb(255, 240, 255, 240), LineColor = Color.ForestGreen, DataType = DataType2 };
		}

		internal override ActivityNode CreateFromMatrixNode(int numSupplTables) {
			return new FromMatrixNode(numSupplTables) { FillColor = Color.FromArgb(255, 240, 255, 240), LineColor = Color.ForestGreen, DataType = DataType2 };
		}

		internal override ActivityNode CreateMultiProcessingNode(int numSupplTables) {
			return new MultiProcessingNode(numSupplTables) { FillColor = Color.FromArgb(255, 240, 255, 240), LineColor = Color.ForestGreen, DataType = DataType2 };
		}

		/// <summary>
		/// The cast runs only when the returned action is invoked, so an export that does not
		/// implement ISequenceExport fails at that point with InvalidCastException, not here.
		/// </summary>
		internal override Action CreateExportAction(IExport export, Parameters parameters, ProcessInfo pinfo) {
			return () => ((ISequenceExport)export).Export(parameters, this, pinfo);
		}

		internal override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateProcessingAction(IProcessing processing, Parameters parameters, ProcessInfo pinfo) {
			// Both table arrays start as null and are passed by ref, so the tuple holds whatever
			// the plugin assigned, and holds null for any array the plugin left unset.
			return () => {
				IMatrixData[] tables = null;
				IDocumentData[] doctables = null;
				((ISequenceProcessing)processing).ProcessData(this, parameters, ref tables, ref doctables, pinfo);
				return new Tuple<IMatrixData[], IDocumentData[]>(tables, doctables);
			};
		}

		internal override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateFromMatrixAction(IMatrixData inData, IFromMatrix processing, Parameters parameters, ProcessInfo pinfo) {
			return () => {
				IMatrixData[] tables = null;
				IDocumentData[] doctables = null;
				((ISequenceFromMatrix)processing).ProcessData(inData, this, parameters, ref tables, ref doctables, pinfo);
				return new Tuple<IMatrixData[], IDocumentData[]>(tables, doctables);
			};
		}

		internal override Func<Tuple<InternalData, IMatrixData[], IDocumentData[]>> CreateMultiProcessingAction(IMultiProcessing processing, InternalData[] data, Parameters parameters, ProcessInfo pinfo) {
			return () => {
				IMatrixData[] tables = null;
				IDocumentData[] doctables = null;
				// The inputs are converted with CastData, and the plugin's returned object is cast
				// back to InternalData so it can be put in the tuple beside the tables.
				InternalData result = (InternalData)((ISequenceMultiProcessing)processing).ProcessData(CastData(data), parameters, ref tables, ref doctables, pinfo);
				return new Tuple<InternalData, IMatrixData[], IDocumentData[]>(result, tables, doctables);
			};
		}

		internal override ActivityNode CreateExportNode() {
			return new ExportNode { FillColor = Color.WhiteSmoke, LineColor = Color.Brown, DataType = DataType2 };
		}

		/// <summary>
		/// Unlike the other action builders this one is public; the upload writes its results into
		/// this instance, passed as the target.
		/// </summary>
		public override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateLoadAction(IUpload upload, Parameters parameters, ProcessInfo pinfo) {
			return () => {
				IMatrixData[] tables = null;
				IDocumentData[] doctables = null;
				((ISequenceUpload)upload).LoadData(this, parameters, ref tables, ref doctables, pinfo);
				return new Tuple<IMatrixData[], IDocumentData[]>(tables, doctables);
			};
		}

		internal override WorkflowEdge CreateWorkflowEdge() {
			return new WorkflowEdge() { DataType = DataType2.Sequence };
		}

		internal override ActivityNode CreateAnalysisNode() {
			return new AnalysisNode { FillColor = Color.FromArgb(255, 0, 255, 240), LineColor = Color.ForestGreen, DataType = DataType2 };
		}

		public override Parameters GetExportParameters(IExport export, ref string errorString) {
			// Parameter requests, like the actions, cast the plugin to the sequence interface, so
			// a plugin of the wrong kind throws InvalidCastException here.
			return ((ISequenceExport)export).GetParameters(this, ref errorString);
		}

		public override Parameters GetProcessingParameters(IProcessing processing, ref string errorString) {
			return ((ISequenceProcessing)processing).GetParameters(this, ref errorString);
		}

		public override Parameters GetToMatrixParameters(IToMatrix processing, ref string errorString) {
			return ((ISequenceToMatrix)processing).GetParameters(this, ref errorString);
		}

		public override Parameters GetFromMatrixParameters(IMatrixData input, IFromMatrix processing, ref string errorString) {
			// Only the matrix input is passed; this instance is not given to the plugin when it
			// builds its parameters.
			return ((ISequenceFromMatrix)processing).GetParameters(input, ref errorString);
		}

		public override Parameters GetMultiProcessingParameters(InternalData[] inputData, IMultiProcessing processing, ref string errorString) {
			// Every input is cast to ISequenceData before the plugin sees it.
			return ((ISequenceMultiProcessing)processing).GetParameters(CastData(inputData), ref errorString);
		}

		internal override Func<IAnalysisResult> CreateAnalysisAction(IAnalysis analysis, Parameters parameters, ProcessInfo pinfo) {
			return () => ((ISequenceAnalysis)analysis).AnalyzeData(this, parameters, pinfo);
		}

		public override Parameters GetAnalysisParameters(IAnalysis analysis, ref string errorString) {
			return ((ISequenceAnalysis)analysis).GetParameters(this, ref errorString);
		}

		public override object Clone() {
			// The clone is built through the constructor, so it gets a fresh Id, and FillClone
			// then receives this object as the source and the clone as the target.
			SequenceData clone = new SequenceData();
			FillClone(this, clone);
			return clone;
		}

		public override void Dispose() { }

		public override IData CreateNewInstance() {
			return new SequenceData();
		}

		public override void Clear() { }

		/// <summary>
		/// setData lets the caller later change the TextBlock to show the Name of any IData it
		/// passes in.
		/// </summary>
		internal override UIElement CreateControl(out Action<IData> setData) {
			var control = new TextBlock();
			setData = data => control.Text = data.Name;
			return control;
		}

		/// <summary>
		/// Works on any IList, including arrays. An empty list gives an empty array, and an element
		/// that is not ISequenceData throws InvalidCastException.
		/// </summary>
		private static ISequenceData[] CastData(IList<InternalData> inputData) {
			ISequenceData[] castData = new ISequenceData[inputData.Count];
			for (int i = 0; i < castData.Length; i++) {
				castData[i] = (ISequenceData)inputData[i];
			}
			return castData;
		}

	}
}
