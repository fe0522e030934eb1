/*
 * Represents structure-type data in a workflow. It supplies the nodes, colours and edge used to
 * draw this type, and adapts each generic plug-in interface to its structure-specific form by
 * casting it and passing this instance in. The action factories return delegates that run nothing
 * until the caller invokes them, so the plug-in sees this object's state at that moment. Every
 * instance, including clones and new instances, draws its Id from one static counter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using BaseLib.Param;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusLib.Api.StructureApi;
using PerseusLib.Workflow;

namespace PerseusLib.Data.Structure
{
	[Serializable]
	public class StructureData : InternalData, IStructureData
	{
		/// <summary>
		/// Shared by all instances; the constructor pre-increments it, so the first object gets Id
		/// 1, the second Id 2, and so on.
		/// </summary>
		public static int serial;

		public StructureData()
		{
			Id = ++serial;
		}

		public override DataType2 DataType2
		{
			get
			{
				return DataType2.Structure;
			}
		}

		public override string TypeName
		{
			get
			{
				return "structure";
			}
		}

		internal override Bitmap WorkflowImage
		{
			get
			{
				return Properties.Resources.structure1;
			}
		}

		internal override DataNode CreateDataNode()
		{
			return new DataNode(this)
			{
				FillColor = PerseusConstants.structureFillColor, 
				LineColor = PerseusConstants.structureLineColor
			};
		}

		/// <summary>
		/// The supplementary table count goes unchanged to the node constructor; the node's
		/// DataType is set to Structure from the property.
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

		internal override Action CreateExportAction(IExport export, Parameters parameters, ProcessInfo pinfo)
		{
			// The cast throws InvalidCastException when the export is not an IStructureExport, but
			// only once the returned action is invoked, not when it is built.
			return () => ((IStructureExport)export).Export(parameters, this, pinfo);
		}

		internal override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateProcessingAction(IProcessing processing, Parameters parameters, ProcessInfo pinfo)
		{
			return delegate
			{
				// The plug-in fills these through ref parameters and may leave them null, so
				// callers of the tuple must allow null supplementary tables and documents.
				IMatrixData[] supplTables = null;
				IDocumentData[] documents = null;
				((IStructureProcessing)processing).ProcessData(this, parameters, ref supplTables, ref documents, pinfo);
				return Tuple.Create(supplTables, documents);
			};
		}

		internal override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateFromMatrixAction(IMatrixData inData, IFromMatrix processing, Parameters parameters, ProcessInfo pinfo)
		{
			return delegate
			{
				// Follows the same pattern as the processing action, except the matrix input is
				// passed first and this instance second.
				IMatrixData[] supplTables = null;
				IDocumentData[] documents = null;
				((IStructureFromMatrix)processing).ProcessData(inData, this, parameters, ref supplTables, ref documents, pinfo);
				return Tuple.Create(supplTables, documents);
			};
		}

		internal override Func<Tuple<InternalData, IMatrixData[], IDocumentData[]>> CreateMultiProcessingAction(IMultiProcessing processing, InternalData[] data, Parameters parameters, ProcessInfo pinfo)
		{
			return delegate
			{
				IMatrixData[] supplTables = null;
				IDocumentData[] documents = null;
				// A non-null result must derive from InternalData or this cast throws; a null
				// result passes through as null in the tuple.
				var outputData = (InternalData)((IStructureMultiProcessing)processing).ProcessData(CastData(data), parameters, ref supplTables, ref documents, pinfo);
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
				((IStructureUpload)upload).LoadData(this, parameters, ref supplTables, ref documents, pinfo);
				return Tuple.Create(supplTables, documents);
			};
		}

		internal override WorkflowEdge CreateWorkflowEdge()
		{
			// Uses the enum member directly, which is the same value the DataType2 property
			// returns.
			return new WorkflowEdge { DataType = DataType2.Structure };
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

		public override Parameters GetExportParameters(IExport export, ref string errorString)
		{
			// The parameter getters cast eagerly, so a plug-in of the wrong kind fails here rather
			// than later.
			return ((IStructureExport)export).GetParameters(this, ref errorString);
		}

		public override Parameters GetProcessingParameters(IProcessing processing, ref string errorString)
		{
			return ((IStructureProcessing)processing).GetParameters(this, ref errorString);
		}

		public override Parameters GetToMatrixParameters(IToMatrix processing, ref string errorString)
		{
			return ((IStructureToMatrix)processing).GetParameters(this, ref errorString);
		}

		public override Parameters GetFromMatrixParameters(IMatrixData input, IFromMatrix processing, ref string errorString)
		{
			// Unlike the other getters, only the matrix input is passed, not this instance.
			return ((IStructureFromMatrix)processing).GetParameters(input, ref errorString);
		}

		public override Parameters GetMultiProcessingParameters(InternalData[] inputData, IMultiProcessing processing, ref string errorString)
		{
			return ((IStructureMultiProcessing)processing).GetParameters(CastData(inputData), ref errorString);
		}

		internal override Func<IAnalysisResult> CreateAnalysisAction(IAnalysis analysis, Parameters parameters, ProcessInfo pinfo)
		{
			return () => ((IStructureAnalysis)analysis).AnalyzeData(this, parameters, pinfo);
		}

		public override Parameters GetAnalysisParameters(IAnalysis analysis, ref string errorString)
		{
			return ((IStructureAnalysis)analysis).GetParameters(this, ref errorString);
		}

		public override object Clone()
		{
			// The new object takes the next serial Id in its constructor, and FillClone then
			// copies state from this object into it.
			var structureData = new StructureData();
			FillClone(this, structureData);
			return structureData;
		}

		public override void Dispose()
		{
		}

		public override IData CreateNewInstance()
		{
			return new StructureData();
		}

		public override void Clear()
		{
		}

		internal override System.Windows.UIElement CreateControl(out Action<IData> setData)
		{
			var control = new System.Windows.Controls.TextBlock();
			// The control starts empty; each call to setData replaces its text with the given
			// data's Name, and the lambda keeps this control alive through its closure.
			setData = data => control.Text = data.Name;
			return control;
		}

		private static IStructureData[] CastData(IList<InternalData> inputData)
		{
			// The array has the same length as the input, so an empty list gives an empty array.
			// Null elements stay null, and an element that does not implement IStructureData
			// throws InvalidCastException.
			var structureDatas = new IStructureData[inputData.Count];
			for (var i = 0; i < structureDatas.Length; ++i)
			{
				structureDatas[i] = (IStructureData)inputData[i];
			}
			return structureDatas;
		}
	}
}
