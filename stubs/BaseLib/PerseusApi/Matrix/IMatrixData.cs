// Stand-in for the plug-in API of the host program: only the members this project calls.
using System.Collections.Generic;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusApi.Matrix {
    /// <summary>
    /// A table of expression values with annotation columns (category, numeric, text and
    /// multi-numeric) per row, and category and numeric annotation rows per expression column.
    /// </summary>
    public interface IMatrixData : IData {
        int RowCount { get; }
        float this[int row, int col] { get; set; }
        float[,] ExpressionValues { get; set; }
        int ExpressionColumnCount { get; }
        List<string> ExpressionColumnNames { get; set; }
        List<string> ExpressionColumnDescriptions { get; set; }
        float[] GetExpressionRow(int row);
        float[] GetExpressionColumn(int col);
        void ExtractExpressionRows(int[] rows);

        int CategoryColumnCount { get; }
        List<string> CategoryColumnNames { get; set; }
        List<string> CategoryColumnDescriptions { get; set; }
        string[][] GetCategoryColumnAt(int index);
        string[] GetCategoryColumnEntryAt(int index, int row);
        void AddCategoryColumn(string name, string description, string[][] vals);
        void ClearCategoryColumns();

        int NumericColumnCount { get; }
        List<string> NumericColumnNames { get; set; }
        List<string> NumericColumnDescriptions { get; set; }
        List<double[]> NumericColumns { get; set; }
        void AddNumericColumn(string name, string description, double[] vals);
        void RemoveNumericColumnAt(int index);

        int StringColumnCount { get; }
        List<string> StringColumnNames { get; set; }
        List<string> StringColumnDescriptions { get; set; }
        List<string[]> StringColumns { get; set; }
        void AddStringColumn(string name, string description, string[] vals);
        void RemoveStringColumnAt(int index);

        int MultiNumericColumnCount { get; }
        List<string> MultiNumericColumnNames { get; set; }
        List<string> MultiNumericColumnDescriptions { get; set; }
        List<double[][]> MultiNumericColumns { get; set; }
        void AddMultiNumericColumn(string name, string description, double[][] vals);
        void RemoveMultiNumericColumnAt(int index);

        int CategoryRowCount { get; }
        List<string> CategoryRowNames { get; set; }
        List<string> CategoryRowDescriptions { get; set; }
        string[][] GetCategoryRowAt(int index);
        string[] GetCategoryRowEntryAt(int index, int column);
        void AddCategoryRow(string name, string description, string[][] vals);

        int NumericRowCount { get; }
        List<string> NumericRowNames { get; set; }
        List<string> NumericRowDescriptions { get; set; }
        List<double[]> NumericRows { get; set; }
        void AddNumericRow(string name, string description, double[] vals);

        IDocumentData CreateNewDocument();

        /// <summary>
        /// Per expression value, whether it was imputed rather than measured.
        /// </summary>
        bool[,] IsImputed { get; set; }

        /// <summary>
        /// Keeps only the given expression columns, in the given order.
        /// </summary>
        void ExtractExpressionColumns(int[] cols);
    }
}
