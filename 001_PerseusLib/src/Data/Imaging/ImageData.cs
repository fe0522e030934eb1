/*
 * Wraps image data as one kind of data in a workflow, with the same structure as the document data
 * type but bound to the image plugin interfaces. Most overrides build a workflow node in image
 * colours or cast a generic plugin to its image-specific interface. The Create...Action methods
 * return closures that run the plugin only when invoked and collect any extra matrices and
 * documents it returns through ref arguments. It holds no image content fields of its own, and its
 * on-screen control shows only the data's name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BaseLib.Param;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusLib.Api.ImageApi;
using PerseusLib.Workflow;

namespace PerseusLib.Data.Imaging{
/// <summary>
/// Image flavour of the workflow data; the plugin casts below throw InvalidCastException when a
/// plugin does not implement the matching image interface.
/// </summary>
[Serializable]
public class ImageData:InternalData,IImageData{
	/// <summary>
	/// Static per-type counter, separate from the document counter, so image Ids start at 1
	/// independently.
	/// </summary>
	public static int serial;

	/// <summary>
	/// Each construction increments serial and stores the new value as Id.
	/// </summary>
	public ImageData(){
		Id = ++serial;
	}

	public override DataType2 DataType2{
		get { return DataType2.Image; }
	}

	public override string TypeName{
		get { return "image"; }
	}

	/// <summary>
	/// No workflow picture is supplied for images.
	/// </summary>
	internal override Bitmap WorkflowImage{
		get { return null; }
	}

	/// <summary>
	/// Node colours come from the image constants, so image nodes differ from document nodes.
	/// </summary>
	internal override DataNode CreateDataNode(){
		return new DataNode(this){FillColor = PerseusConstants.imageFillColor, LineColor = PerseusConstants.imageLineColor};
	}

	internal override ActivityNode CreateLoadNode(int numSupplTables){
		return new LoadNode(numSupplTables){FillColor = Color.LightYellow, LineColor = Color.Gold, DataType = DataType2};
	}

	internal override ActivityNode CreateAnalysisNode(){
		return new AnalysisNode{
			FillColor = Color.FromArgb(255, 0, 255, 240),
			LineColor = Color.ForestGreen,
			DataType = DataType2
		};
	}

	internal override ActivityNode CreateProcessingNode(int numSupplTables){
		return new ProcessingNode(numSupplTables){
			FillColor = Color.FromArgb(255, 240, 255, 240),
			LineColor = Color.ForestGreen,
			DataType = DataType2
		};
	}

	internal override ActivityNode CreateFromMatrixNode(int numSupplTables){
		return new FromMatrixNode(numSupplTables){
			FillColor = Color.FromArgb(255, 240, 255, 240),
			LineColor = Color.ForestGreen,
			DataType = DataType2
		};
	}

	internal override ActivityNode CreateMultiProcessingNode(int numSupplTables){
		return new MultiProcessingNode(numSupplTables){
			FillColor = Color.FromArgb(255, 240, 255, 240),
			LineColor = Color.ForestGreen,
			DataType = DataType2
		};
	}

	/// <summary>
	/// The image export runs only when the returned action is invoked.
	/// </summary>
	internal override Action CreateExportAction(IExport export, Parameters parameters, ProcessInfo pinfo){
		return () => ((IImageExport) export).Export(parameters, this, pinfo);
	}

	/// <summary>
	/// Returns a deferred run of an image processing step; extras start null and remain null unless
	/// the plugin sets them.
	/// </summary>
	internal override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateProcessingAction(IProcessing processing,
		Parameters parameters, ProcessInfo pinfo){
		return () =>{
			IMatrixData[] extraMatrix = null;
			IDocumentData[] extraDocument = null;
			((IImageProcessing) processing).ProcessData(this, parameters, ref extraMatrix, ref extraDocument, pinfo);
			return new Tuple<IMatrixData[], IDocumentData[]>(extraMatrix, extraDocument);
		};
	}

	/// <summary>
	/// The source matrix is passed in alongside this image, which the plugin fills.
	/// </summary>
	internal override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateFromMatrixAction(IMatrixData inData,
		IFromMatrix processing, Parameters parameters, ProcessInfo pinfo){
		return () =>{
			IMatrixData[] extraMatrix = null;
			IDocumentData[] extraDocument = null;
			((IImageFromMatrix) processing).ProcessData(inData, this, parameters, ref extraMatrix, ref extraDocument, pinfo);
			return new Tuple<IMatrixData[], IDocumentData[]>(extraMatrix, extraDocument);
		};
	}

	/// <summary>
	/// Returns the plugin's main output plus any extras; the output is cast to InternalData.
	/// </summary>
	internal override Func<Tuple<InternalData, IMatrixData[], IDocumentData[]>> CreateMultiProcessingAction(
		IMultiProcessing processing, InternalData[] data, Parameters parameters, ProcessInfo pinfo){
		return () =>{
			IMatrixData[] extraMatrix = null;
			IDocumentData[] extraDocument = null;
			// All inputs are cast to IImageData before the call, so one input of another type
			// fails before the plugin runs.
			var outData =
				(InternalData) ((IImageMultiProcessing) processing).ProcessData(CastData(data), parameters, ref extraMatrix, ref extraDocument,
					pinfo);
			return new Tuple<InternalData, IMatrixData[], IDocumentData[]>(outData, extraMatrix, extraDocument);
		};
	}

	internal override ActivityNode CreateExportNode(){
		return new ExportNode{FillColor = Color.WhiteSmoke, LineColor = Color.Brown, DataType = DataType2};
	}

	public override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateLoadAction(IUpload upload, Parameters parameters,
		ProcessInfo pinfo){
		return () =>{
			IMatrixData[] extraMatrix = null;
			IDocumentData[] extraDocument = null;
			((IImageUpload) upload).LoadData(this, parameters, ref extraMatrix, ref extraDocument, pinfo);
			return new Tuple<IMatrixData[], IDocumentData[]>(extraMatrix, extraDocument);
		};
	}

	internal override WorkflowEdge CreateWorkflowEdge(){
		return new WorkflowEdge{DataType = DataType2.Image};
	}

	public override Parameters GetExportParameters(IExport export, ref string errorString){
		return ((IImageExport) export).GetParameters(this, ref errorString);
	}

	public override Parameters GetProcessingParameters(IProcessing processing, ref string errorString){
		return ((IImageProcessing) processing).GetParameters(this, ref errorString);
	}

	public override Parameters GetToMatrixParameters(IToMatrix processing, ref string errorString){
		return ((IImageToMatrix) processing).GetParameters(this, ref errorString);
	}

	/// <summary>
	/// Parameters are requested for the input matrix, not for this image.
	/// </summary>
	public override Parameters GetFromMatrixParameters(IMatrixData input, IFromMatrix processing, ref string errorString){
		return ((IImageFromMatrix) processing).GetParameters(input, ref errorString);
	}

	public override Parameters GetMultiProcessingParameters(InternalData[] inputData, IMultiProcessing processing,
		ref string errorString){
		// CastData gives the plugin an image array matching the generic inputs one for one.
		return ((IImageMultiProcessing) processing).GetParameters(CastData(inputData), ref errorString);
	}

	public override Parameters GetAnalysisParameters(IAnalysis analysis, ref string errorString){
		return ((IImageAnalysis) analysis).GetParameters(this, ref errorString);
	}

	/// <summary>
	/// The analysis runs only when the returned function is invoked, and its result is returned
	/// unchanged.
	/// </summary>
	internal override Func<IAnalysisResult> CreateAnalysisAction(IAnalysis analysis, Parameters parameters, ProcessInfo pinfo){
		return () => ((IImageAnalysis) analysis).AnalyzeData(this, parameters, pinfo);
	}

	/// <summary>
	/// The clone comes from the constructor, which gives it a new Id, then FillClone copies state
	/// from this into it.
	/// </summary>
	public override object Clone(){
		var newImage = new ImageData();
		FillClone(this, newImage);
		return newImage;
	}

	public override void Dispose(){}

	public override IData CreateNewInstance(){
		return new ImageData();
	}

	public override void Clear(){}

	/// <summary>
	/// Uses a plain TextBlock as the view; setData is how the caller later fills it.
	/// </summary>
	internal override System.Windows.UIElement CreateControl(out Action<IData> setData){
		var control = new System.Windows.Controls.TextBlock();
		// Each call overwrites the text with the given data's Name, so only the latest data is
		// shown.
		setData = data => control.Text = data.Name;
		return control;
	}

	/// <summary>
	/// One cast per element into an array of the same length; an empty list gives an empty array.
	/// </summary>
	private static IImageData[] CastData(IList<InternalData> inputData){
		var data = new IImageData[inputData.Count];
		// Throws InvalidCastException if an element is not an IImageData.
		for (var i = 0; i < data.Length; i++){
			data[i] = (IImageData) inputData[i];
		}
		return data;
	}
}
}
