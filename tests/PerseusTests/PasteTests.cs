/*
 * Turns delimited text into a MatrixData in three passes over the same text: one for the column
 * names and the "#!{...}" annotation rows, one to count the data rows, and one in which
 * LoadMatrixData fills the matrix. The column kinds come from a PerseusPasteMatrixParam whose
 * Value holds one ";"-joined list of column indices per kind. The tests cover a tab-separated
 * table with type and annotation rows and a comma-separated one without them.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using BaseLib.Parse;
using PerseusApi.Generic;
using PerseusApi.Utils;
using PerseusLib.Data;
using PerseusLib.Data.Matrix;
using PerseusLib.Wpf;
using Xunit;

namespace PerseusTests {
    /// <summary>
    /// Reads a pasted table as the main window's paste command does, with the column kinds as
    /// the paste dialog hands them on. The window's control (a WPF class) is not loaded here, so
    /// the separator is given and the text read from a stream of its own.
    /// </summary>
    public class PasteTests {
        /// <summary>
        /// Every pass reads from the start, and closing a reader closes its stream, so each pass
        /// gets a stream of its own.
        /// </summary>
        private static Stream ToStream(string text) {
            return new MemoryStream(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// The annotation rows are keyed by the name between the braces, so "#!{Type}" is found
        /// under "Type".
        /// </summary>
        private static MatrixData Paste(string text, char delim, PerseusPasteMatrixParam matrixParam, out Dictionary<string, string[]> annotationRows) {
            var reader = new StreamReader(ToStream(text));
            annotationRows = new Dictionary<string, string[]>();
            string[] colNames = TabSep.GetColumnNames(reader, 0, PerseusUtils.commentPrefix, PerseusUtils.commentPrefixExceptions, annotationRows, delim);
            reader.Close();
            reader = new StreamReader(ToStream(text));
            // The "#!" lines and the "# a comment" line are not data rows, so the first test
            // expects a row count of two.
            int rowCount = TabSep.GetRowCount(reader, 0, PerseusUtils.commentPrefix, PerseusUtils.commentPrefixExceptions);
            reader.Close();
            var mdata = (MatrixData)InternalData.CreateNewInstance(DataType2.Matrix);
            // "Clipboard" is what the matrix later reports as its Origin; the ProcessInfo
            // callbacks do nothing.
            PerseusUtils.LoadMatrixData(annotationRows, matrixParam.ExpressionColumnIndices, matrixParam.CategoryColumnIndices,
                matrixParam.NumericalColumnIndices, matrixParam.TextColumnIndices, matrixParam.MultiNumericalColumnIndices,
                new ProcessInfo(new Settings(), s => { }, i => { }), colNames, mdata,
                new StreamReader(ToStream(text)), rowCount, "Clipboard", delim, true);
            return mdata;
        }

        [Fact]
        public void TableWithTypeAndAnnotationRowsIsReadIntoEachColumnKind() {
            string text = "LFQ intensity A\tLFQ intensity B\tScore\tGroup\tGene\tMasses\n" +
                          "#!{Type}E\tE\tN\tC\tT\tM\n" +
                          "#!{Replicate}1\t2\n" +
                          "#!{Condition}ctrl\ttreated\n" +
                          "1.5\t2\t0.1\tx;y\tg1\t1;2\n" +
                          "# a comment\n" +
                          "NaN\t4\t\tz\tg2\t3\n";
            // Going by the asserts, slot 1 lists the expression columns, slot 2 numeric, slot 3
            // category, slot 4 text and slot 5 multi-numeric; slot 0 stays empty in both tests.
            var param = new PerseusPasteMatrixParam("Load", text) { Value = new[] { "", "0;1", "2", "3", "4", "5" } };
            MatrixData mdata = Paste(text, '\t', param, out Dictionary<string, string[]> annotationRows);
            Assert.Equal(new[] { "E", "E", "N", "C", "T", "M" }, annotationRows["Type"]);
            Assert.Equal(2, mdata.RowCount);
            Assert.Equal(new List<string> { "A", "B" }, mdata.ExpressionColumnNames);
            // The shared "LFQ intensity " prefix is stripped from the names, and the full headers
            // are kept as descriptions.
            Assert.Equal(new List<string> { "LFQ intensity A", "LFQ intensity B" }, mdata.ExpressionColumnDescriptions);
            Assert.Equal(new float[] { 1.5f, 2 }, mdata.GetExpressionRow(0));
            Assert.True(float.IsNaN(mdata[1, 0]));
            // The empty Score cell in the second row reads as NaN.
            Assert.Equal(new[] { 0.1, double.NaN }, mdata.NumericColumns[0]);
            Assert.Equal(new[] { "x", "y" }, mdata.GetCategoryColumnEntryAt(0, 0));
            Assert.Equal(new[] { "g1", "g2" }, mdata.StringColumns[0]);
            // "1;2" in a multi-numeric column splits into two numbers, just as "x;y" splits into
            // two categories.
            Assert.Equal(new double[] { 1, 2 }, mdata.MultiNumericColumns[0][0]);
            Assert.Equal("Clipboard", mdata.Origin);
            // Annotation rows of numbers become numeric rows, others category rows.
            Assert.Equal(new[] { 1.0, 2.0 }, mdata.NumericRows[mdata.NumericRowNames.IndexOf("Replicate")]);
            Assert.Equal(new[] { "treated" }, mdata.GetCategoryRowEntryAt(mdata.CategoryRowNames.IndexOf("Condition"), 1));
        }

        [Fact]
        public void CommaSeparatedTableWithoutTypeRowIsReadWithTheChosenKinds() {
            string text = "Name,Value,Other\r\na,1,x\r\nb,2,y\r\n";
            // Value goes in as expression and Name as text, while Other is in no slot and is not
            // loaded, so no category column appears.
            var param = new PerseusPasteMatrixParam("Load", text) { Value = new[] { "", "1", "", "", "0", "" } };
            MatrixData mdata = Paste(text, ',', param, out Dictionary<string, string[]> annotationRows);
            // Without any "#!" line there are no annotation rows, even though the lines end in
            // "\r\n".
            Assert.Empty(annotationRows);
            Assert.Equal(new List<string> { "Value" }, mdata.ExpressionColumnNames);
            Assert.Equal(new float[] { 1, 2 }, mdata.GetExpressionColumn(0));
            Assert.Equal(new[] { "a", "b" }, mdata.StringColumns[0]);
            Assert.Equal(0, mdata.CategoryColumnCount);
        }
    }
}
