/*
 * Holds one table for the workflow: a float matrix of rows by expression columns, plus a quality
 * matrix and an imputed-flag matrix of the same shape. Annotation columns (string, category,
 * numeric, multi-numeric) carry one entry per row, and annotation rows (category, numeric) carry
 * one entry per expression column. Each annotation kind is three parallel lists of names,
 * descriptions and data, and the add, remove and extract methods change them together so an index
 * means the same column in all three. The SetData overloads chain down to the full form. The rest
 * builds workflow nodes and deferred actions that cast plugins to their matrix interfaces.
 */
namespace PerseusLib.Data.Matrix {
    using BaseLib.Param;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using PerseusApi.Document;
    using PerseusApi.Generic;
    using PerseusApi.Matrix;
    using BaseLib.Util;
    using PerseusLib.Data.Category;
    using PerseusLib.Data.Document;
    using PerseusLib.Properties;
    using PerseusLib.Workflow;
    using System.Drawing;
    using System.Security.Permissions;
    using System.Windows;

    /// <summary>
    /// Only the two category data lists exist after construction. Every other list and array stays
    /// null until Clear or SetData runs, so call one of them before using counts, adders or Clone.
    /// </summary>
    [Serializable]
    public class MatrixData : InternalData, IMatrixData, IData, IDisposable, ICloneable {
        /// <summary>
        /// Shared counter that the constructor pre-increments to give each new instance an Id, so
        /// the first instance gets 1. Being static, it is not part of an instance's serialized
        /// state.
        /// </summary>
        public static int serial;

        /// <summary>
        /// One name per expression column. ExpressionColumnCount and the row getters size their
        /// results from this list's count, so it must match the second dimension of
        /// expressionValues.
        /// </summary>
        private List<string> expressionColumnNames;
        private List<string> expressionColumnDescriptions;
        /// <summary>
        /// Indexed [row, column]. Its first dimension defines RowCount, so every per-row annotation
        /// array must have this many entries.
        /// </summary>
        private float[,] expressionValues;
        /// <summary>
        /// Same shape as expressionValues. Null means the table has no quality values, which
        /// HasQuality and the extract methods check for.
        /// </summary>
        private float[,] qualityValues;
        private string qualityName;
        private bool qualityBiggerIsBetter;
        /// <summary>
        /// Same shape as expressionValues, one flag per cell.
        /// </summary>
        private bool[,] isImputed;
        private List<string> stringColumnNames;
        private List<string> stringColumnDescriptions;
        /// <summary>
        /// Each array holds one string per row, parallel to stringColumnNames and
        /// stringColumnDescriptions.
        /// </summary>
        private List<string[]> stringColumns;
        private List<string> categoryColumnNames;
        private List<string> categoryColumnDescriptions;
        /// <summary>
        /// CategoryVector wrappers, one per category column. The public CategoryColumns setter
        /// converts plain string[][] into these, and the getters unwrap them again.
        /// </summary>
        private List<CategoryVector> categoryColumnData = new List<CategoryVector>();
        private List<string> numericColumnNames;
        private List<string> numericColumnDescriptions;
        private List<double[]> numericColumns;
        private List<string> multiNumericColumnNames;
        private List<string> multiNumericColumnDescriptions;
        /// <summary>
        /// Each entry is a double[][] with one double[] per row, so a row can hold any number of
        /// values.
        /// </summary>
        private List<double[][]> multiNumericColumns;
        private List<string> categoryRowNames;
        private List<string> categoryRowDescriptions;
        /// <summary>
        /// Category annotations over expression columns: each vector holds one entry per expression
        /// column, not per row.
        /// </summary>
        private List<CategoryVector> categoryRowData = new List<CategoryVector>();
        private List<string> numericRowNames;
        private List<string> numericRowDescriptions;
        /// <summary>
        /// Each array holds one value per expression column. ExtractExpressionColumns narrows these
        /// together with the matrix.
        /// </summary>
        private List<double[]> numericRows;

        public List<string> ExpressionColumnNames {
            get {
                return this.expressionColumnNames;
            }
            set {
                this.expressionColumnNames = value;
            }
        }

        public List<string> ExpressionColumnDescriptions {
            get {
                return this.expressionColumnDescriptions;
            }
            set {
                this.expressionColumnDescriptions = value;
            }
        }

        public float[,] ExpressionValues {
            get {
                return this.expressionValues;
            }
            set {
                this.expressionValues = value;
            }
        }

        public float[,] QualityValues {
            get {
                return this.qualityValues;
            }
            set {
                this.qualityValues = value;
            }
        }

        public string QualityName {
            get {
                return this.qualityName;
            }
            set {
                this.qualityName = value;
            }
        }

        public bool QualityBiggerIsBetter {
            get {
                return this.qualityBiggerIsBetter;
            }
            set {
                this.qualityBiggerIsBetter = value;
            }
        }

        /// <summary>
        /// True whenever the array exists, even if it has zero size. After Clear or the shorter
        /// SetData overloads the quality matrix is non-null, so this reports true there as well.
        /// </summary>
        public bool HasQuality {
            get {
                return this.QualityValues != null;
            }
        }

        public bool[,] IsImputed {
            get {
                return this.isImputed;
            }
            set {
                this.isImputed = value;
            }
        }

        public List<string> StringColumnNames {
            get {
                return this.stringColumnNames;
            }
            set {
                this.stringColumnNames = value;
            }
        }

        public List<string> StringColumnDescriptions {
            get {
                return this.stringColumnDescriptions;
            }
            set {
                this.stringColumnDescriptions = value;
            }
        }

        public List<string[]> StringColumns {
            get {
                return this.stringColumns;
            }
            set {
                this.stringColumns = value;
            }
        }

        public List<string> CategoryColumnNames {
            get {
                return this.categoryColumnNames;
            }
            set {
                this.categoryColumnNames = value;
            }
        }

        public List<string> CategoryColumnDescriptions {
            get {
                return this.categoryColumnDescriptions;
            }
            set {
                this.categoryColumnDescriptions = value;
            }
        }

        /// <summary>
        /// Write-only. It empties the existing CategoryVector list in place and wraps each given
        /// string[][] in a new vector. The name and description lists are left alone, so the caller
        /// must keep their counts in step.
        /// </summary>
        public List<string[][]> CategoryColumns {
            set {
                this.categoryColumnData.Clear();
                foreach (string[][] vals in value) {
                    this.categoryColumnData.Add(new CategoryVector(vals));
                }
            }
        }

        /// <summary>
        /// Same conversion as CategoryColumns, applied to the annotation rows.
        /// </summary>
        public List<string[][]> CategoryRows {
            set {
                this.categoryRowData.Clear();
                foreach (string[][] vals in value) {
                    this.categoryRowData.Add(new CategoryVector(vals));
                }
            }
        }

        /// <summary>
        /// Returns the per-row category arrays held inside the vector at this index. Each row entry
        /// is a string[] because a cell can hold several categories.
        /// </summary>
        public string[][] GetCategoryColumnAt(int index) {
            return this.categoryColumnData[index].CategoryData;
        }

        /// <summary>
        /// Removes the same index from data, names and descriptions. If the index is out of range
        /// for the data list, List.RemoveAt throws before the names or descriptions change.
        /// </summary>
        public void RemoveMultiNumericColumnAt(int index) {
            this.MultiNumericColumns.RemoveAt(index);
            this.MultiNumericColumnNames.RemoveAt(index);
            this.MultiNumericColumnDescriptions.RemoveAt(index);
        }

        public string[][] GetCategoryRowAt(int index) {
            return this.categoryRowData[index].CategoryData;
        }

        /// <summary>
        /// Reads the categories of one row from one category column through the vector's indexer.
        /// </summary>
        public string[] GetCategoryColumnEntryAt(int index, int row) {
            return this.categoryColumnData[index][row];
        }

        /// <summary>
        /// Returns the vector's Values property for the column at this index.
        /// </summary>
        public string[] GetCategoryColumnValuesAt(int index) {
            return this.categoryColumnData[index].Values;
        }

        public string[] GetCategoryRowEntryAt(int index, int column) {
            return this.categoryRowData[index][column];
        }

        public string[] GetCategoryRowValuesAt(int index) {
            return this.categoryRowData[index].Values;
        }

        /// <summary>
        /// Replaces only the data at this index. The row's name and description stay as they were.
        /// </summary>
        public void SetCategoryRowAt(string[][] vals, int index) {
            this.categoryRowData[index] = new CategoryVector(vals);
        }

        public void SetCategoryColumnAt(string[][] vals, int index) {
            this.categoryColumnData[index] = new CategoryVector(vals);
        }

        /// <summary>
        /// Same three-list removal as the other Remove methods, with the private vector list
        /// removed first.
        /// </summary>
        public void RemoveCategoryColumnAt(int index) {
            this.categoryColumnData.RemoveAt(index);
            this.CategoryColumnNames.RemoveAt(index);
            this.CategoryColumnDescriptions.RemoveAt(index);
        }

        public void RemoveCategoryRowAt(int index) {
            this.categoryRowData.RemoveAt(index);
            this.CategoryRowNames.RemoveAt(index);
            this.CategoryRowDescriptions.RemoveAt(index);
        }

        /// <summary>
        /// Appends the data before choosing the name. Uniqueness is checked only against other
        /// category column names, not across all column kinds as ColumnNameIsTaken does. For
        /// example, with "A" and "A_" present, "A" becomes "A__".
        /// </summary>
        public void AddCategoryColumn(string name, string description, string[][] vals) {
            this.categoryColumnData.Add(new CategoryVector(vals));
            while (this.CategoryColumnNames.Contains(name)) {
                name = name + "_";
            }
            this.CategoryColumnNames.Add(name);
            this.CategoryColumnDescriptions.Add(description);
        }

        public void AddCategoryRow(string name, string description, string[][] vals) {
            this.categoryRowData.Add(new CategoryVector(vals));
            while (this.CategoryRowNames.Contains(name)) {
                name = name + "_";
            }
            this.CategoryRowNames.Add(name);
            this.CategoryRowDescriptions.Add(description);
        }

        /// <summary>
        /// Walks names by count, so descriptions and vals need at least as many entries. Each name
        /// goes through AddCategoryColumn's renaming, so duplicates in the batch get underscores
        /// too.
        /// </summary>
        public void AddCategoryColumns(IList<string> names, IList<string> descriptions, IList<string[][]> vals) {
            for (int i = 0; i < names.Count; i++) {
                this.AddCategoryColumn(names[i], descriptions[i], vals[i]);
            }
        }

        /// <summary>
        /// Gives fresh name and description lists but clears the data list in place. All three end
        /// up empty either way.
        /// </summary>
        public void ClearCategoryRows() {
            this.CategoryRowNames = new List<string>();
            this.CategoryRowDescriptions = new List<string>();
            this.categoryRowData.Clear();
        }

        public List<string> NumericColumnNames {
            get {
                return this.numericColumnNames;
            }
            set {
                this.numericColumnNames = value;
            }
        }

        public List<string> NumericColumnDescriptions {
            get {
                return this.numericColumnDescriptions;
            }
            set {
                this.numericColumnDescriptions = value;
            }
        }

        public List<double[]> NumericColumns {
            get {
                return this.numericColumns;
            }
            set {
                this.numericColumns = value;
            }
        }

        public List<string> MultiNumericColumnNames {
            get {
                return this.multiNumericColumnNames;
            }
            set {
                this.multiNumericColumnNames = value;
            }
        }

        public List<string> MultiNumericColumnDescriptions {
            get {
                return this.multiNumericColumnDescriptions;
            }
            set {
                this.multiNumericColumnDescriptions = value;
            }
        }

        public List<double[][]> MultiNumericColumns {
            get {
                return this.multiNumericColumns;
            }
            set {
                this.multiNumericColumns = value;
            }
        }

        public List<string> CategoryRowNames {
            get {
                return this.categoryRowNames;
            }
            set {
                this.categoryRowNames = value;
            }
        }

        public List<string> CategoryRowDescriptions {
            get {
                return this.categoryRowDescriptions;
            }
            set {
                this.categoryRowDescriptions = value;
            }
        }

        public List<string> NumericRowNames {
            get {
                return this.numericRowNames;
            }
            set {
                this.numericRowNames = value;
            }
        }

        public List<string> NumericRowDescriptions {
            get {
                return this.numericRowDescriptions;
            }
            set {
                this.numericRowDescriptions = value;
            }
        }

        public List<double[]> NumericRows {
            get {
                return this.numericRows;
            }
            set {
                this.numericRows = value;
            }
        }

        /// <summary>
        /// Same pattern as ClearCategoryRows, applied to category columns.
        /// </summary>
        public void ClearCategoryColumns() {
            this.CategoryColumnNames = new List<string>();
            this.CategoryColumnDescriptions = new List<string>();
            this.categoryColumnData.Clear();
        }

        /// <summary>
        /// Only sets the Id. All other lists stay null except the two category data lists, which
        /// come from their field initializers.
        /// </summary>
        public MatrixData() {
            this.Id = ++serial;
        }

        /// <summary>
        /// Returns a fresh, separate document object. Nothing in this table is copied into it.
        /// </summary>
        public IDocumentData CreateNewDocument() {
            return new DocumentData();
        }

        /// <summary>
        /// Leaves an empty but non-null table: every list and array exists with zero size, so
        /// counts return 0 and Add methods work. Name, Description and QualityBiggerIsBetter are
        /// not touched.
        /// </summary>
        public override void Clear() {
            this.ExpressionColumnNames = new List<string>();
            this.ExpressionColumnDescriptions = new List<string>();
            this.ExpressionValues = new float[0, 0];
            // A zero-size array rather than null, which makes HasQuality report true after Clear.
            this.QualityValues = new float[0, 0];
            this.qualityName = "";
            this.IsImputed = new bool[0, 0];
            this.StringColumnNames = new List<string>();
            this.StringColumnDescriptions = new List<string>();
            this.StringColumns = new List<string[]>();
            this.CategoryColumnNames = new List<string>();
            this.CategoryColumnDescriptions = new List<string>();
            this.NumericColumnNames = new List<string>();
            this.NumericColumnDescriptions = new List<string>();
            this.NumericColumns = new List<double[]>();
            this.MultiNumericColumnNames = new List<string>();
            this.MultiNumericColumnDescriptions = new List<string>();
            this.MultiNumericColumns = new List<double[][]>();
            this.CategoryRowNames = new List<string>();
            this.CategoryRowDescriptions = new List<string>();
            this.NumericRowNames = new List<string>();
            this.NumericRowDescriptions = new List<string>();
            this.NumericRows = new List<double[]>();
            // New list objects here, unlike ClearCategoryColumns and ClearCategoryRows, which
            // empty the existing lists in place.
            this.categoryColumnData = new List<CategoryVector>();
            this.categoryRowData = new List<CategoryVector>();
        }

        /// <summary>
        /// Fills isImputed with a new all-false array of the same dimensions as expressionValues,
        /// then delegates. An expressionValues of 3×4 gives a 3×4 false grid. Null expressionValues
        /// throws here.
        /// </summary>
        public void SetData(string name, List<string> expressionColumnNames, float[,] expressionValues, List<string> stringColumnNames, List<string[]> stringColumns, List<string> categoryColumnNames, List<string[][]> categoryColumns, List<string> numericColumnNames, List<double[]> numericColumns, List<string> multiNumericColumnNames, List<double[][]> multiNumericColumns) {
            this.SetData(name, expressionColumnNames, expressionValues, new bool[expressionValues.GetLength(0), expressionValues.GetLength(1)], stringColumnNames, stringColumns, categoryColumnNames, categoryColumns, numericColumnNames, numericColumns, multiNumericColumnNames, multiNumericColumns);
        }

        /// <summary>
        /// Adds empty lists for category rows and numeric rows, then delegates to the overload that
        /// fills descriptions.
        /// </summary>
        public void SetData(string name, List<string> expressionColumnNames, float[,] expressionValues, bool[,] isImputed, List<string> stringColumnNames, List<string[]> stringColumns, List<string> categoryColumnNames, List<string[][]> categoryColumns, List<string> numericColumnNames, List<double[]> numericColumns, List<string> multiNumericColumnNames, List<double[][]> multiNumericColumns) {
            this.SetData(name, expressionColumnNames, expressionValues, isImputed, stringColumnNames, stringColumns, categoryColumnNames, categoryColumns, numericColumnNames, numericColumns, multiNumericColumnNames, multiNumericColumns, new List<string>(), new List<string[][]>(), new List<string>(), new List<double[]>());
        }

        /// <summary>
        /// Supplies an all-false imputed array sized like expressionValues, then passes everything
        /// on.
        /// </summary>
        public void SetData(string name, List<string> expressionColumnNames, float[,] expressionValues, List<string> stringColumnNames, List<string[]> stringColumns, List<string> categoryColumnNames, List<string[][]> categoryColumns, List<string> numericColumnNames, List<double[]> numericColumns, List<string> multiNumericColumnNames, List<double[][]> multiNumericColumns, List<string> categoryRowNames, List<string[][]> categoryRows, List<string> numericRowNames, List<double[]> numericRows) {
            this.SetData(name, expressionColumnNames, expressionValues, new bool[expressionValues.GetLength(0), expressionValues.GetLength(1)], stringColumnNames, stringColumns, categoryColumnNames, categoryColumns, numericColumnNames, numericColumns, multiNumericColumnNames, multiNumericColumns, categoryRowNames, categoryRows, numericRowNames, numericRows);
        }

        /// <summary>
        /// Builds the defaults for the full overload. The table and quality name become "", quality
        /// is a zero-filled array the size of expressionValues, and bigger-is-better is true. Each
        /// description list is filled with "" to match its name list's count. A null name list
        /// throws inside GetEmpty.
        /// </summary>
        public void SetData(string name, List<string> expressionColumnNames, float[,] expressionValues, bool[,] isImputed, List<string> stringColumnNames, List<string[]> stringColumns, List<string> categoryColumnNames, List<string[][]> categoryColumns, List<string> numericColumnNames, List<double[]> numericColumns, List<string> multiNumericColumnNames, List<double[][]> multiNumericColumns, List<string> categoryRowNames, List<string[][]> categoryRows, List<string> numericRowNames, List<double[]> numericRows) {
            this.SetData(name, "", expressionColumnNames, GetEmpty(expressionColumnNames), expressionValues, isImputed, new float[expressionValues.GetLength(0), expressionValues.GetLength(1)], "", true, stringColumnNames, GetEmpty(stringColumnNames), stringColumns, categoryColumnNames, GetEmpty(categoryColumnNames), categoryColumns, numericColumnNames, GetEmpty(numericColumnNames), numericColumns, multiNumericColumnNames, GetEmpty(multiNumericColumnNames), multiNumericColumns, categoryRowNames, GetEmpty(categoryRowNames), categoryRows, numericRowNames, GetEmpty(numericRowNames), numericRows);
        }

        /// <summary>
        /// Stores every list and array by reference, with no copies and no shape checks. Later
        /// changes a caller makes to these lists show up in this table. The category inputs are the
        /// exception, since they are rewrapped into new CategoryVector objects.
        /// </summary>
        public void SetData(string name, string description, List<string> expressionColumnNames, List<string> expressionColumnDescriptions, float[,] expressionValues, bool[,] isImputed, float[,] qualityValues, string qualityName, bool qualityBiggerIsBetter, List<string> stringColumnNames, List<string> stringColumnDescriptions, List<string[]> stringColumns, List<string> categoryColumnNames, List<string> categoryColumnDescriptions, List<string[][]> categoryColumns, List<string> numericColumnNames, List<string> numericColumnDescriptions, List<double[]> numericColumns, List<string> multiNumericColumnNames, List<string> multiNumericColumnDescriptions, List<double[][]> multiNumericColumns, List<string> categoryRowNames, List<string> categoryRowDescriptions, List<string[][]> categoryRows, List<string> numericRowNames, List<string> numericRowDescriptions, List<double[]> numericRows) {
            this.Name = name;
            this.Description = description;
            this.ExpressionColumnNames = expressionColumnNames;
            this.ExpressionColumnDescriptions = expressionColumnDescriptions;
            this.ExpressionValues = expressionValues;
            this.IsImputed = isImputed;
            this.QualityValues = qualityValues;
            this.QualityName = qualityName;
            this.QualityBiggerIsBetter = qualityBiggerIsBetter;
            this.CategoryColumnNames = categoryColumnNames;
            this.CategoryColumnDescriptions = categoryColumnDescriptions;
            this.CategoryColumns = categoryColumns;
            this.NumericColumnNames = numericColumnNames;
            this.NumericColumnDescriptions = numericColumnDescriptions;
            this.NumericColumns = numericColumns;
            this.StringColumnNames = stringColumnNames;
            this.StringColumnDescriptions = stringColumnDescriptions;
            this.StringColumns = stringColumns;
            this.MultiNumericColumnNames = multiNumericColumnNames;
            this.MultiNumericColumnDescriptions = multiNumericColumnDescriptions;
            this.MultiNumericColumns = multiNumericColumns;
            this.CategoryRowNames = categoryRowNames;
            this.CategoryRowDescriptions = categoryRowDescriptions;
            this.CategoryRows = categoryRows;
            this.NumericRowNames = numericRowNames;
            this.NumericRowDescriptions = numericRowDescriptions;
            this.NumericRows = numericRows;
        }

        /// <summary>
        /// Taken from the matrix, not from any annotation list. It is 0 when the matrix is null,
        /// for example after Dispose.
        /// </summary>
        public int RowCount {
            get {
                return ((this.ExpressionValues == null) ? 0 : this.ExpressionValues.GetLength(0));
            }
        }

        /// <summary>
        /// Counted from the names, not from the matrix's second dimension. It is 0 when the name
        /// list is null.
        /// </summary>
        public int ExpressionColumnCount {
            get {
                return ((this.ExpressionColumnNames == null) ? 0 : this.ExpressionColumnNames.Count);
            }
        }

        public int CategoryColumnCount {
            get {
                return ((this.CategoryColumnNames == null) ? 0 : this.CategoryColumnNames.Count);
            }
        }

        public int NumericColumnCount {
            get {
                return ((this.NumericColumnNames == null) ? 0 : this.NumericColumnNames.Count);
            }
        }

        public int MultiNumericColumnCount {
            get {
                return ((this.MultiNumericColumnNames == null) ? 0 : this.MultiNumericColumnNames.Count);
            }
        }

        public int StringColumnCount {
            get {
                return ((this.StringColumnNames == null) ? 0 : this.StringColumnNames.Count);
            }
        }

        /// <summary>
        /// Copies element by element into a new list. A null argument throws, which is why Clone
        /// needs every name and description list to exist.
        /// </summary>
        private static List<string> CloneNames(IEnumerable<string> names) {
            List<string> list = new List<string>();
            foreach (string item in names) {
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Returns one "" per name, so description lists line up index by index with their names.
        /// </summary>
        private static List<string> GetEmpty(List<string> names) {
            List<string> list = new List<string>();
            for (int i = 0; i < names.Count; i++) {
                list.Add("");
            }
            return list;
        }

        /// <summary>
        /// Batch form of AddCategoryRow with the same count rule as AddCategoryColumns: names.Count
        /// drives the loop.
        /// </summary>
        public void AddCategoryRows(IList<string> names, IList<string> descriptions, IList<string[][]> vals) {
            for (int i = 0; i < names.Count; i++) {
                this.AddCategoryRow(names[i], descriptions[i], vals[i]);
            }
        }

        /// <summary>
        /// Same three-list removal as RemoveNumericColumnAt, applied to the annotation rows.
        /// </summary>
        public void RemoveNumericRowAt(int index) {
            this.NumericRows.RemoveAt(index);
            this.NumericRowNames.RemoveAt(index);
            this.NumericRowDescriptions.RemoveAt(index);
        }

        public void ClearNumericRows() {
            this.NumericRowNames = new List<string>();
            this.NumericRowDescriptions = new List<string>();
            this.NumericRows = new List<double[]>();
        }

        /// <summary>
        /// Resets all four per-row annotation kinds. The expression matrix and the annotation rows
        /// are kept.
        /// </summary>
        public void ClearAnnotationColumns() {
            this.ClearCategoryColumns();
            this.ClearNumericColumns();
            this.ClearMultiNumericColumns();
            this.ClearStringColumns();
        }

        public void ClearNumericColumns() {
            this.NumericColumnNames = new List<string>();
            this.NumericColumnDescriptions = new List<string>();
            this.NumericColumns = new List<double[]>();
        }

        public void ClearMultiNumericColumns() {
            this.MultiNumericColumnNames = new List<string>();
            this.MultiNumericColumnDescriptions = new List<string>();
            this.MultiNumericColumns = new List<double[][]>();
        }

        public void ClearStringColumns() {
            this.StringColumnNames = new List<string>();
            this.StringColumnDescriptions = new List<string>();
            this.StringColumns = new List<string[]>();
        }

        public int NumericRowCount {
            get {
                return ((this.NumericRowNames == null) ? 0 : this.NumericRowNames.Count);
            }
        }

        public int CategoryRowCount {
            get {
                return ((this.CategoryRowNames == null) ? 0 : this.CategoryRowNames.Count);
            }
        }

        /// <summary>
        /// Calls Clear so the new instance has non-null, empty lists and arrays, unlike a bare
        /// constructor call.
        /// </summary>
        public override IData CreateNewInstance() {
            MatrixData data = new MatrixData();
            data.Clear();
            return data;
        }

        /// <summary>
        /// Hands back the new control and, through the out parameter, its SetData method, so the
        /// caller can push data into the control later.
        /// </summary>
        internal override UIElement CreateControl(out Action<IData> setData) {
            MatrixControl control = new MatrixControl();
            setData = control.SetData;
            return control;
        }

        /// <summary>
        /// Builds a copy whose lists and arrays are new objects. It needs ExpressionValues,
        /// IsImputed and all name, description and column lists to be non-null, so it throws on a
        /// freshly constructed or disposed instance. Constructing the copy advances serial.
        /// </summary>
        public override object Clone() {
            // Quality is copied only when present, so a table without quality stays null in the
            // copy. Setting CategoryColumns to an empty list leaves the copy's vector list empty
            // for the loop below.
            MatrixData data = new MatrixData {
                ExpressionValues = (float[,])this.ExpressionValues.Clone(),
                QualityValues = this.HasQuality ? ((float[,])this.QualityValues.Clone()) : null,
                QualityName = this.QualityName,
                QualityBiggerIsBetter = this.QualityBiggerIsBetter,
                IsImputed = (bool[,])this.IsImputed.Clone(),
                ExpressionColumnNames = CloneNames(this.ExpressionColumnNames),
                CategoryColumnNames = CloneNames(this.CategoryColumnNames),
                NumericColumnNames = CloneNames(this.NumericColumnNames),
                MultiNumericColumnNames = CloneNames(this.MultiNumericColumnNames),
                StringColumnNames = CloneNames(this.StringColumnNames),
                ExpressionColumnDescriptions = CloneNames(this.ExpressionColumnDescriptions),
                CategoryColumnDescriptions = CloneNames(this.CategoryColumnDescriptions),
                NumericColumnDescriptions = CloneNames(this.NumericColumnDescriptions),
                MultiNumericColumnDescriptions = CloneNames(this.MultiNumericColumnDescriptions),
                StringColumnDescriptions = CloneNames(this.StringColumnDescriptions),
                CategoryRowNames = CloneNames(this.CategoryRowNames),
                CategoryRowDescriptions = CloneNames(this.CategoryRowDescriptions),
                NumericRowNames = CloneNames(this.NumericRowNames),
                NumericRowDescriptions = CloneNames(this.NumericRowDescriptions),
                CategoryColumns = new List<string[][]>()
            };
            FillClone(this, data);
            // Each CategoryVector is cloned so edits to the copy's categories do not reach the
            // source.
            foreach (CategoryVector vector in this.categoryColumnData) {
                data.categoryColumnData.Add((CategoryVector)vector.Clone());
            }
            data.NumericColumns = new List<double[]>();
            foreach (double[] numericColumn in this.NumericColumns) {
                data.NumericColumns.Add((double[])numericColumn.Clone());
            }
            data.StringColumns = new List<string[]>();
            foreach (string[] stringColumn in this.StringColumns) {
                data.StringColumns.Add((string[])stringColumn.Clone());
            }
            // Array.Clone on a double[][] copies only the outer array, so the per-row double[]
            // entries are shared between source and copy.
            data.MultiNumericColumns = new List<double[][]>();
            foreach (double[][] multiNumericColumn in this.MultiNumericColumns) {
                data.MultiNumericColumns.Add((double[][])multiNumericColumn.Clone());
            }
            // The setter empties the copy's category-row vectors, which the loop then refills with
            // clones.
            data.CategoryRows = new List<string[][]>();
            foreach (CategoryVector vector in this.categoryRowData) {
                data.categoryRowData.Add((CategoryVector)vector.Clone());
            }
            data.NumericRows = new List<double[]>();
            foreach (double[] numericRow in this.NumericRows) {
                data.NumericRows.Add((double[])numericRow.Clone());
            }
            return data;
        }

        /// <summary>
        /// Applies the same row index array to every per-row structure: matrix, quality if present,
        /// imputed flags, and all four annotation column kinds. This keeps row i aligned across all
        /// of them. Annotation rows are untouched because their length follows the columns.
        /// </summary>
        public void ExtractExpressionRows(int[] rows) {
            this.ExpressionValues = ArrayUtils.ExtractRows<float>(this.ExpressionValues, rows);
            // Quality is optional, so it is filtered only when present. ExpressionValues and
            // IsImputed must exist.
            if (this.QualityValues != null) {
                this.QualityValues = ArrayUtils.ExtractRows<float>(this.QualityValues, rows);
            }
            this.IsImputed = ArrayUtils.ExtractRows<bool>(this.IsImputed, rows);
            // Bounded by the name count, so categoryColumnData must have at least that many
            // vectors.
            for (int i = 0; i < this.CategoryColumnCount; i++) {
                this.categoryColumnData[i] = this.categoryColumnData[i].SubArray(rows);
            }
            for (int i = 0; i < this.NumericColumns.Count; i++) {
                this.NumericColumns[i] = ArrayUtils.SubArray<double>(this.NumericColumns[i], rows);
            }
            for (int i = 0; i < this.MultiNumericColumns.Count; i++) {
                this.MultiNumericColumns[i] = ArrayUtils.SubArray<double[]>(this.MultiNumericColumns[i], rows);
            }
            for (int i = 0; i < this.StringColumns.Count; i++) {
                this.StringColumns[i] = ArrayUtils.SubArray<string>(this.StringColumns[i], rows);
            }
        }

        /// <summary>
        /// Column counterpart of ExtractExpressionRows. It narrows the three matrices, the
        /// expression names and descriptions, and each category and numeric row with the same index
        /// array. The per-row annotation columns are unaffected.
        /// </summary>
        public void ExtractExpressionColumns(int[] cols) {
            this.ExpressionValues = ArrayUtils.ExtractColumns<float>(this.ExpressionValues, cols);
            if (this.QualityValues != null) {
                this.QualityValues = ArrayUtils.ExtractColumns<float>(this.QualityValues, cols);
            }
            this.IsImputed = ArrayUtils.ExtractColumns<bool>(this.IsImputed, cols);
            this.ExpressionColumnNames = ArrayUtils.SubList<string>(this.ExpressionColumnNames, cols);
            this.ExpressionColumnDescriptions = ArrayUtils.SubList<string>(this.ExpressionColumnDescriptions, cols);
            for (int i = 0; i < this.CategoryRowCount; i++) {
                this.categoryRowData[i] = this.categoryRowData[i].SubArray(cols);
            }
            for (int i = 0; i < this.NumericRows.Count; i++) {
                this.NumericRows[i] = ArrayUtils.SubArray<double>(this.NumericRows[i], cols);
            }
        }

        /// <summary>
        /// Checks all five column kinds but not the row name lists. Every list must be non-null, or
        /// this throws.
        /// </summary>
        public bool ColumnNameIsTaken(string name) {
            return this.NumericColumnNames.Contains(name) || this.StringColumnNames.Contains(name) || this.ExpressionColumnNames.Contains(name) || this.CategoryColumnNames.Contains(name) || this.MultiNumericColumnNames.Contains(name);
        }

        public void RemoveNumericColumnAt(int index) {
            this.NumericColumns.RemoveAt(index);
            this.NumericColumnNames.RemoveAt(index);
            this.NumericColumnDescriptions.RemoveAt(index);
        }

        /// <summary>
        /// Data is appended first, then underscores are added until the name is unused in any
        /// column kind. "Gene" clashing with a numeric column "Gene" becomes "Gene_".
        /// </summary>
        public void AddStringColumn(string name, string description, string[] vals) {
            this.StringColumns.Add(vals);
            while (this.ColumnNameIsTaken(name)) {
                name = name + "_";
            }
            this.StringColumnNames.Add(name);
            this.StringColumnDescriptions.Add(description);
        }

        public void RemoveStringColumnAt(int index) {
            this.StringColumns.RemoveAt(index);
            this.StringColumnNames.RemoveAt(index);
            this.StringColumnDescriptions.RemoveAt(index);
        }

        /// <summary>
        /// Same renaming as AddStringColumn, so a numeric column can never share a name with any
        /// existing column.
        /// </summary>
        public void AddNumericColumn(string name, string description, double[] vals) {
            this.NumericColumns.Add(vals);
            while (this.ColumnNameIsTaken(name)) {
                name = name + "_";
            }
            this.NumericColumnNames.Add(name);
            this.NumericColumnDescriptions.Add(description);
        }

        /// <summary>
        /// Same as AddNumericColumn, but each row holds a double[].
        /// </summary>
        public void AddMultiNumericColumn(string name, string description, double[][] vals) {
            this.MultiNumericColumns.Add(vals);
            while (this.ColumnNameIsTaken(name)) {
                name = name + "_";
            }
            this.MultiNumericColumnNames.Add(name);
            this.MultiNumericColumnDescriptions.Add(description);
        }

        /// <summary>
        /// Uniqueness is checked only among numeric row names, so a numeric row may share a name
        /// with a category row.
        /// </summary>
        public void AddNumericRow(string name, string description, double[] vals) {
            this.NumericRows.Add(vals);
            while (this.NumericRowNames.Contains(name)) {
                name = name + "_";
            }
            this.NumericRowNames.Add(name);
            this.NumericRowDescriptions.Add(description);
        }

        /// <summary>
        /// Sized by ExpressionColumnCount, so if the names list is longer than the matrix width,
        /// the read throws. Row is not range-checked.
        /// </summary>
        public float[] GetExpressionRow(int row) {
            float[] values = new float[this.ExpressionColumnCount];
            for (int i = 0; i < values.Length; i++) {
                values[i] = this.ExpressionValues[row, i];
            }
            return values;
        }

        /// <summary>
        /// Sized by RowCount, reading one column down every row of the matrix.
        /// </summary>
        public float[] GetExpressionColumn(int col) {
            float[] values = new float[this.RowCount];
            for (int i = 0; i < values.Length; i++) {
                values[i] = this.ExpressionValues[i, col];
            }
            return values;
        }

        /// <summary>
        /// Same sizing as GetExpressionRow, read from QualityValues. It throws when the table has
        /// no quality.
        /// </summary>
        public float[] GetQualityRow(int row) {
            float[] values = new float[this.ExpressionColumnCount];
            for (int i = 0; i < values.Length; i++) {
                values[i] = this.QualityValues[row, i];
            }
            return values;
        }

        public float[] GetQualityColumn(int col) {
            float[] values = new float[this.RowCount];
            for (int i = 0; i < values.Length; i++) {
                values[i] = this.QualityValues[i, col];
            }
            return values;
        }

        /// <summary>
        /// Same sizing rule as GetExpressionRow, read from the imputed flags.
        /// </summary>
        public bool[] GetIsImputednRow(int row) {
            bool[] values = new bool[this.ExpressionColumnCount];
            for (int i = 0; i < values.Length; i++) {
                values[i] = this.IsImputed[row, i];
            }
            return values;
        }

        public bool[] GetIsImputedColumn(int col) {
            bool[] values = new bool[this.RowCount];
            for (int i = 0; i < values.Length; i++) {
                values[i] = this.IsImputed[i, col];
            }
            return values;
        }

        /// <summary>
        /// The getter never throws. It returns NaN when the matrix is null or either index is
        /// outside it; on a 3×4 matrix, [3,0] and [0,-1] both give NaN.
        /// </summary>
        public float this[int i, int j] {
            get {
                if (this.ExpressionValues == null) {
                    return float.NaN;
                }
                if (i < 0 || j < 0 || i >= this.ExpressionValues.GetLength(0) || j >= this.ExpressionValues.GetLength(1)) {
                    return float.NaN;
                }
                return this.ExpressionValues[i, j];
            }
            // No checks here: out-of-range indices or a null matrix throw.
            set {
                this.ExpressionValues[i, j] = value;
            }
        }

        /// <summary>
        /// Tags this data as a matrix for the workflow. CreateWorkflowEdge uses the same value.
        /// </summary>
        public override DataType2 DataType2 {
            get {
                return DataType2.Matrix;
            }
        }

        public override string TypeName {
            get {
                return "matrix";
            }
        }

        /// <summary>
        /// Casts each input in order. Any element that is not an IMatrixData throws
        /// InvalidCastException.
        /// </summary>
        private static IMatrixData[] CastData(IList<InternalData> inputData) {
            IMatrixData[] data = new IMatrixData[inputData.Count];
            for (int i = 0; i < data.Length; i++) {
                data[i] = (IMatrixData)inputData[i];
            }
            return data;
        }

        /// <summary>
        /// Icon shown for matrix data in the workflow, read from the library resources.
        /// </summary>
        internal override Bitmap WorkflowImage {
            get {
                return Resources.matrix2;
            }
        }

        /// <summary>
        /// Node wired to this instance, with the matrix fill and line colours from
        /// PerseusConstants.
        /// </summary>
        internal override DataNode CreateDataNode() {
            return new DataNode(this) {
                FillColor = PerseusConstants.matrixFillColor,
                LineColor = PerseusConstants.matrixLineColor
            };
        }

        /// <summary>
        /// Load node for matrix data, passing through the supplementary table count.
        /// </summary>
        internal override ActivityNode CreateLoadNode(int numSupplTables) {
            return new LoadNode(numSupplTables) {
                FillColor = Color.LightYellow,
                LineColor = Color.Gold,
                DataType = this.DataType2
            };
        }

        internal override ActivityNode CreateProcessingNode(int numSupplTables) {
            return new ProcessingNode(numSupplTables) {
                FillColor = Color.FromArgb(255, 240, 255, 240),
                LineColor = Color.ForestGreen,
                DataType = this.DataType2
            };
        }

        /// <summary>
        /// Always throws, so the workflow cannot create this node type for a matrix.
        /// </summary>
        internal override ActivityNode CreateFromMatrixNode(int numSupplTables) {
            throw new Exception("Do not use this activity type.");
        }

        internal override ActivityNode CreateMultiProcessingNode(int numSupplTables) {
            return new MultiProcessingNode(numSupplTables) {
                FillColor = Color.FromArgb(255, 240, 255, 240),
                LineColor = Color.ForestGreen,
                DataType = this.DataType2
            };
        }

        /// <summary>
        /// Returns a deferred delegate, so nothing loads until it is invoked. The upload fills this
        /// instance and may set the supplementary tables and documents through ref. Those start as
        /// null and come back null if the upload leaves them. A non-matrix upload throws
        /// InvalidCastException at invocation.
        /// </summary>
        public override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateLoadAction(IUpload upload, Parameters parameters, ProcessInfo pinfo) {
            return delegate {
                // Fresh locals on each invocation, so repeated calls never share results.
                IMatrixData[] supplTables = null;
                IDocumentData[] documents = null;
                ((IMatrixUpload)upload).LoadData(this, parameters, ref supplTables, ref documents, pinfo);
                return new Tuple<IMatrixData[], IDocumentData[]>(supplTables, documents);
            };
        }

        /// <summary>
        /// Deferred like the load action: the export runs on this table only when the returned
        /// delegate is called.
        /// </summary>
        internal override Action CreateExportAction(IExport export, Parameters parameters, ProcessInfo pinfo) {
            return () => ((IMatrixExport)export).Export(parameters, this, pinfo);
        }

        /// <summary>
        /// Same deferred pattern as CreateLoadAction. The processing plugin receives this table and
        /// may set supplementary tables and documents through ref.
        /// </summary>
        internal override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateProcessingAction(IProcessing processing, Parameters parameters, ProcessInfo pinfo) {
            return delegate {
                IMatrixData[] supplTables = null;
                IDocumentData[] documents = null;
                ((IMatrixProcessing)processing).ProcessData(this, parameters, ref supplTables, ref documents, pinfo);
                return new Tuple<IMatrixData[], IDocumentData[]>(supplTables, documents);
            };
        }

        /// <summary>
        /// The plugin gets inData first and this instance second. The supplementary outputs follow
        /// the same null-unless-set rule as the other actions.
        /// </summary>
        internal override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateFromMatrixAction(IMatrixData inData, IFromMatrix processing, Parameters parameters, ProcessInfo pinfo) {
            return delegate {
                IMatrixData[] supplTables = null;
                IDocumentData[] documents = null;
                ((IMatrixFromMatrix)processing).ProcessData(inData, this, parameters, ref supplTables, ref documents, pinfo);
                return new Tuple<IMatrixData[], IDocumentData[]>(supplTables, documents);
            };
        }

        /// <summary>
        /// The inputs are cast to matrices only when the delegate runs. The plugin's result is cast
        /// to InternalData and returned along with the supplementary outputs.
        /// </summary>
        internal override Func<Tuple<InternalData, IMatrixData[], IDocumentData[]>> CreateMultiProcessingAction(IMultiProcessing processing, InternalData[] data, Parameters parameters, ProcessInfo pinfo) {
            return delegate {
                IMatrixData[] supplTables = null;
                IDocumentData[] documents = null;
                return new Tuple<InternalData, IMatrixData[], IDocumentData[]>((InternalData)((IMatrixMultiProcessing)processing).ProcessData(CastData(data), parameters, ref supplTables, ref documents, pinfo), supplTables, documents);
            };
        }

        /// <summary>
        /// Deferred analysis of this table. The cast to IMatrixAnalysis happens at invocation.
        /// </summary>
        internal override Func<IAnalysisResult> CreateAnalysisAction(IAnalysis analysis, Parameters parameters, ProcessInfo pinfo) {
            return () => ((IMatrixAnalysis)analysis).AnalyzeData(this, parameters, pinfo);
        }

        /// <summary>
        /// Export node styled for matrix data, tagged with this instance's data type.
        /// </summary>
        internal override ActivityNode CreateExportNode() {
            return new ExportNode {
                FillColor = Color.WhiteSmoke,
                LineColor = Color.Brown,
                DataType = this.DataType2
            };
        }

        /// <summary>
        /// Analysis node with its own fill colour, tagged with this instance's data type.
        /// </summary>
        internal override ActivityNode CreateAnalysisNode() {
            return new AnalysisNode {
                FillColor = Color.FromArgb(255, 0, 255, 240),
                LineColor = Color.ForestGreen,
                DataType = this.DataType2
            };
        }

        internal override WorkflowEdge CreateWorkflowEdge() {
            return new WorkflowEdge {
                DataType = DataType2.Matrix
            };
        }

        /// <summary>
        /// Each Get...Parameters method casts the plugin to its matrix interface and lets it build
        /// parameters from this table. Problems are reported through errorString.
        /// </summary>
        public override Parameters GetAnalysisParameters(IAnalysis analysis, ref string errorString) {
            return ((IMatrixAnalysis)analysis).GetParameters(this, ref errorString);
        }

        public override Parameters GetExportParameters(IExport export, ref string errorString) {
            return ((IMatrixExport)export).GetParameters(this, ref errorString);
        }

        public override Parameters GetProcessingParameters(IProcessing processing, ref string errorString) {
            return ((IMatrixProcessing)processing).GetParameters(this, ref errorString);
        }

        public override Parameters GetToMatrixParameters(IToMatrix processing, ref string errorString) {
            return ((IMatrixToMatrix)processing).GetParameters(this, ref errorString);
        }

        /// <summary>
        /// Unlike the other parameter methods, this passes the given input rather than this
        /// instance.
        /// </summary>
        public override Parameters GetFromMatrixParameters(IMatrixData input, IFromMatrix processing, ref string errorString) {
            return ((IMatrixFromMatrix)processing).GetParameters(input, ref errorString);
        }

        /// <summary>
        /// Runs the same per-element cast as CastData, so any non-matrix input throws before the
        /// plugin is asked.
        /// </summary>
        public override Parameters GetMultiProcessingParameters(InternalData[] inputData, IMultiProcessing processing, ref string errorString) {
            return ((IMatrixMultiProcessing)processing).GetParameters(CastData(inputData), ref errorString);
        }

        /// <summary>
        /// Drops every reference, so counts and RowCount return 0 and the indexer returns NaN. Most
        /// other members then throw until Clear or SetData runs. Description and
        /// QualityBiggerIsBetter are left as they are.
        /// </summary>
        public override void Dispose() {
            this.Name = null;
            this.ExpressionValues = null;
            this.QualityValues = null;
            this.QualityName = null;
            this.IsImputed = null;
            this.ExpressionColumnNames = null;
            this.ExpressionColumnDescriptions = null;
            this.CategoryColumnNames = null;
            this.CategoryColumnDescriptions = null;
            this.NumericColumnNames = null;
            this.NumericColumnDescriptions = null;
            this.MultiNumericColumnNames = null;
            this.MultiNumericColumnDescriptions = null;
            this.StringColumnNames = null;
            this.StringColumnDescriptions = null;
            this.CategoryRowNames = null;
            this.CategoryRowDescriptions = null;
            this.NumericRowNames = null;
            this.NumericRowDescriptions = null;
            // Data lists are emptied before being dropped. A list handed in through SetData is the
            // same object, so the caller's list is emptied too.
            if (this.categoryColumnData != null) {
                this.categoryColumnData.Clear();
                this.categoryColumnData = null;
            }
            if (this.NumericColumns != null) {
                this.NumericColumns.Clear();
                this.NumericColumns = null;
            }
            if (this.StringColumns != null) {
                this.StringColumns.Clear();
                this.StringColumns = null;
            }
            if (this.MultiNumericColumns != null) {
                this.MultiNumericColumns.Clear();
                this.MultiNumericColumns = null;
            }
            if (this.categoryRowData != null) {
                this.categoryRowData.Clear();
                this.categoryRowData = null;
            }
            if (this.NumericRows != null) {
                this.NumericRows.Clear();
                this.NumericRows = null;
            }
        }
    }
}
