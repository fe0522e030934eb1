/*
 * Wraps a document, a list of text blocks each with a header and a type, as one kind of data that
 * a workflow can hold, load, process, analyse and export. Most overrides either build a workflow
 * node in the document colour scheme or cast a generic plugin to its document-specific interface.
 * The Create...Action methods return closures, so nothing runs until the workflow invokes them.
 * Each closure returns whatever extra matrices and documents the plugin hands back through its ref
 * arguments. The text blocks are kept in three parallel lists that AddTextBlock appends to
 * together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using BaseLib.Param;
using BaseLib.Util;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusLib.Workflow;
using PerseusLib.Properties;

namespace PerseusLib.Data.Document{
/// <summary>
/// Document flavour of the workflow data; the plugin casts below throw InvalidCastException when a
/// plugin does not implement the matching document interface.
/// </summary>
[Serializable]
public class DocumentData:InternalData,IDocumentData{
	/// <summary>
	/// Shared by every DocumentData; each constructor call increments it, so the first instance
	/// gets Id 1, the next 2, and so on.
	/// </summary>
	public static int serial;
	/// <summary>
	/// Backs Text; index i here, in cm and in cn together describes block i.
	/// </summary>
	private List<string> cl;
	private List<string> cm;
	private List<DocumentType> cn;

	/// <summary>
	/// Replaces the list without touching Header or Type, so a caller that sets it should keep all
	/// three lists the same length.
	/// </summary>
	public List<string> Text{
		get { return cl; }
		set { cl = value; }
	}

	public List<string> Header{
		get { return cm; }
		set { cm = value; }
	}

	public List<DocumentType> Type{
		get { return cn; }
		set { cn = value; }
	}

	/// <summary>
	/// Adds a block with an empty header and the default type; for example, AddTextBlock("a") on a
	/// new document gives Text ["a"], Header [""], Type [Default].
	/// </summary>
	public void AddTextBlock(string text){
		AddTextBlock(text, "");
	}

	public void AddTextBlock(string text, string header){
		AddTextBlock(text, header, DocumentType.Default);
	}

	/// <summary>
	/// Appends one entry to each list, keeping their indices aligned.
	/// </summary>
	public void AddTextBlock(string text, string header, DocumentType type){
		// All three lists are created together the first time, keyed only on Text being null.
		if (Text == null){
			Text = new List<string>();
			Header = new List<string>();
			Type = new List<DocumentType>();
		}
		Text.Add(text);
		Header.Add(header);
		Type.Add(type);
	}

	/// <summary>
	/// Clone and CreateNewInstance also go through here, so each copy takes a fresh Id from serial.
	/// </summary>
	public DocumentData(){
		Id = ++serial;
	}

	public override DataType2 DataType2{
		get { return DataType2.Document; }
	}

	public override string TypeName{
		get { return "document"; }
	}

	internal override Bitmap WorkflowImage{
		get { return Resources.document; }
	}

	/// <summary>
	/// Colours for the data node come from shared constants, while the activity nodes below use
	/// literal colours.
	/// </summary>
	internal override DataNode CreateDataNode(){
		return new DataNode(this){FillColor = PerseusConstants.documentFillColor, LineColor = PerseusConstants.documentLineColor};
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
	/// The document export runs only when the returned action is invoked.
	/// </summary>
	internal override Action CreateExportAction(IExport export, Parameters parameters, ProcessInfo pinfo){
		return () => ((IDocumentExport) export).Export(parameters, this, pinfo);
	}

	/// <summary>
	/// Returns a deferred run of a document processing step; the step changes this document in
	/// place.
	/// </summary>
	internal override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateProcessingAction(IProcessing processing,
		Parameters parameters, ProcessInfo pinfo){
		return () =>{
			// Both extras start null and stay null in the result unless the plugin assigns them.
			IMatrixData[] extraMatrix = null;
			IDocumentData[] extraDocument = null;
			((IDocumentProcessing) processing).ProcessData(this, parameters, ref extraMatrix, ref extraDocument, pinfo);
			return new Tuple<IMatrixData[], IDocumentData[]>(extraMatrix, extraDocument);
		};
	}

	/// <summary>
	/// The source matrix is passed in alongside this document, which the plugin fills.
	/// </summary>
	internal override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateFromMatrixAction(IMatrixData inData,
		IFromMatrix processing, Parameters parameters, ProcessInfo pinfo){
		return () =>{
			IMatrixData[] extraMatrix = null;
			IDocumentData[] extraDocument = null;
			((IDocumentFromMatrix) processing).ProcessData(inData, this, parameters, ref extraMatrix, ref extraDocument, pinfo);
			return new Tuple<IMatrixData[], IDocumentData[]>(extraMatrix, extraDocument);
		};
	}

	/// <summary>
	/// Unlike the single-input actions, this one also returns the plugin's main output, cast to
	/// InternalData.
	/// </summary>
	internal override Func<Tuple<InternalData, IMatrixData[], IDocumentData[]>> CreateMultiProcessingAction(
		IMultiProcessing processing, InternalData[] data, Parameters parameters, ProcessInfo pinfo){
		return () =>{
			IMatrixData[] extraMatrix = null;
			IDocumentData[] extraDocument = null;
			// Every input is cast to IDocumentData first, so a mixed input list fails before the
			// plugin runs.
			var outData =
				(InternalData) ((IDocumentMultiProcessing) processing).ProcessData(CastData(data), parameters,
					ref extraMatrix, ref extraDocument, pinfo);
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
			((IDocumentUpload) upload).LoadData(this, parameters, ref extraMatrix, ref extraDocument, pinfo);
			return new Tuple<IMatrixData[], IDocumentData[]>(extraMatrix, extraDocument);
		};
	}

	internal override WorkflowEdge CreateWorkflowEdge(){
		return new WorkflowEdge{DataType = DataType2.Document};
	}

	/// <summary>
	/// The Get...Parameters methods ask the plugin for its settings for this data; problems come
	/// back through errorString.
	/// </summary>
	public override Parameters GetExportParameters(IExport export, ref string errorString){
		return ((IDocumentExport) export).GetParameters(this, ref errorString);
	}

	public override Parameters GetProcessingParameters(IProcessing processing, ref string errorString){
		return ((IDocumentProcessing) processing).GetParameters(this, ref errorString);
	}

	public override Parameters GetToMatrixParameters(IToMatrix processing, ref string errorString){
		return ((IDocumentToMatrix) processing).GetParameters(this, ref errorString);
	}

	/// <summary>
	/// Parameters here depend on the input matrix, not on this document.
	/// </summary>
	public override Parameters GetFromMatrixParameters(IMatrixData input, IFromMatrix processing, ref string errorString)
	{
		return ((IDocumentFromMatrix) processing).GetParameters(input, ref errorString);
	}

	public override Parameters GetMultiProcessingParameters(InternalData[] inputData, IMultiProcessing processing,
		ref string errorString){
		// CastData turns the generic inputs into the document array the plugin expects.
		return ((IDocumentMultiProcessing) processing).GetParameters(CastData(inputData), ref errorString);
	}

	public override Parameters GetAnalysisParameters(IAnalysis analysis, ref string errorString){
		return ((IDocumentAnalysis) analysis).GetParameters(this, ref errorString);
	}

	internal override Func<IAnalysisResult> CreateAnalysisAction(IAnalysis analysis, Parameters parameters, ProcessInfo pinfo){
		return () => ((IDocumentAnalysis) analysis).AnalyzeData(this, parameters, pinfo);
	}

	/// <summary>
	/// The caller gets a DocumentControl and, through setData, a way to push data into it later.
	/// </summary>
	internal override UIElement CreateControl(out Action<IData> setData){
		var dc = new DocumentControl();
		setData = dc.SetData;
		return dc;
	}

	/// <summary>
	/// The new object is made by the constructor, then FillClone copies state from this into it.
	/// </summary>
	public override object Clone(){
		var newDoc = new DocumentData();
		FillClone(this, newDoc);
		return newDoc;
	}

	public override void Dispose(){}

	public override IData CreateNewInstance(){
		return new DocumentData();
	}

	public override void Clear(){}

	/// <summary>
	/// Builds an array of the same length as the input, one cast per element; an empty list gives
	/// an empty array.
	/// </summary>
	private static IDocumentData[] CastData(IList<InternalData> inputData){
		var data = new IDocumentData[inputData.Count];
		for (var i = 0; i < data.Length; i++){
			// Throws InvalidCastException if an element is not an IDocumentData.
			data[i] = (IDocumentData) inputData[i];
		}
		return data;
	}
}
}
