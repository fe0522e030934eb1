/*
 * Reads one table file into the given matrix in several passes. A first reader collects the column
 * names and any annotation rows, and a second counts the data rows. The kind of each column comes
 * from the "Type" annotation row or, if there is none, from a scan of every data cell. The column
 * indices are then grouped by kind in the order of typeCodes and passed, with a fresh reader on
 * the file, to PerseusUtils.LoadMatrixData, which fills the matrix; the matrix is named after the
 * file last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using BaseLib.Param;
using BaseLib.Parse;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusApi.Utils;

namespace PluginBasic.Upload {
    /// <summary>
    /// Loads a tab-separated .txt or comma-separated .csv table as a matrix. A "Type" annotation
    /// row (E, N, C, T, M) gives the kind of each column; without one, columns holding only
    /// numbers are expression columns and the others text. The main window uses this upload for
    /// files dropped on it or named on the command line.
    /// </summary>
    public class GenericMatrixUpload : IMatrixUpload {
        /// <summary>
        /// A column's kind is its index in this array, so the five groups passed to LoadMatrixData
        /// are E, C, N, T, M as kinds 0 to 4, and the order here fixes that mapping.
        /// </summary>
        private static readonly string[] typeCodes = { "E", "C", "N", "T", "M" };

        public string Name {
            get { return "Generic matrix upload"; }
        }

        public string Description {
            get { return "Loads a table from a text file with one row per line and a header of column names."; }
        }

        public bool IsActive {
            get { return true; }
        }

        public bool HasButton {
            get { return true; }
        }

        public float DisplayRank {
            get { return 0; }
        }

        public Bitmap DisplayImage {
            get { return null; }
        }

        public string Url {
            get { return null; }
        }

        public int NumSupplTables {
            get { return 0; }
        }

        public Parameters GetParameters(ref string errString) {
            return new Parameters(new FileParam("File") { Filter = "Text tables (*.txt;*.csv)|*.txt;*.csv" });
        }

        public void LoadData(IMatrixData mdata, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents,
            ProcessInfo processInfo) {
            string file = param.GetFileParam("File").Value;
            // A missing file only sets the error text and leaves the matrix untouched.
            if (!File.Exists(file)) {
                processInfo.ErrString = "File '" + file + "' does not exist.";
                return;
            }
            // The extension test ignores case, so "Table.CSV" is read with commas, and a file with
            // any other name is read with tabs.
            char separator = file.ToLower().EndsWith(".csv") ? ',' : '\t';
            var annotationRows = new Dictionary<string, string[]>();
            string[] colNames;
            using (var reader = new StreamReader(file)) {
                colNames = TabSep.GetColumnNames(reader, 0, PerseusUtils.commentPrefix, PerseusUtils.commentPrefixExceptions,
                    annotationRows, separator);
            }
            int rowCount;
            using (var reader = new StreamReader(file)) {
                rowCount = TabSep.GetRowCount(reader, 0, PerseusUtils.commentPrefix, PerseusUtils.commentPrefixExceptions);
            }
            // A Type row decides the kinds alone when it is present; the cell values are scanned
            // only when it is absent.
            int[] kinds = annotationRows.ContainsKey("Type")
                ? GetKindsFromTypeRow(annotationRows["Type"], colNames.Length)
                : GetKindsFromValues(file, separator, colNames.Length);
            // Lists, in column order, the columns of one kind; a column of kind -1 falls in none
            // of the five lists.
            Func<int, int[]> columnsOf = kind => Enumerable.Range(0, colNames.Length).Where(j => kinds[j] == kind).ToArray();
            PerseusUtils.LoadMatrixData(annotationRows, columnsOf(0), columnsOf(1), columnsOf(2), columnsOf(3), columnsOf(4),
                processInfo, colNames, mdata, new StreamReader(file), rowCount, file, separator, true);
            // The name is set after loading, so "run1.txt" gives a matrix named "run1".
            mdata.Name = Path.GetFileNameWithoutExtension(file);
        }

        /// <summary>
        /// The kind of each column as the index of its code in typeCodes; -1 leaves it out.
        /// </summary>
        private static int[] GetKindsFromTypeRow(string[] types, int count) {
            var kinds = new int[count];
            for (int j = 0; j < count; j++) {
                // Codes are matched after trimming and upper-casing, so " t " maps to 3 (text). An
                // unknown code, or a column beyond the end of the Type row, gets -1.
                kinds[j] = j < types.Length ? Array.IndexOf(typeCodes, types[j].Trim().ToUpperInvariant()) : -1;
            }
            return kinds;
        }

        /// <summary>
        /// Expression (0) for a column whose filled cells are all numbers, text (3) otherwise.
        /// </summary>
        private static int[] GetKindsFromValues(string file, char separator, int count) {
            var numeric = Enumerable.Repeat(true, count).ToArray();
            bool header = true;
            foreach (string line in File.ReadLines(file)) {
                if (line.Length == 0 || TabSep.IsComment(line, PerseusUtils.commentPrefix, PerseusUtils.commentPrefixExceptions)) {
                    continue;
                }
                // The first line that is neither empty nor a comment holds the column names and is
                // skipped.
                if (header) {
                    header = false;
                    continue;
                }
                // Cells come from a plain split on the separator. A row shorter than the header
                // leaves its missing columns as they were, and cells past count are ignored.
                string[] cells = line.Split(separator);
                for (int j = 0; j < count && j < cells.Length; j++) {
                    string cell = cells[j].Trim();
                    // Empty cells never count against a column, so a column with no filled cell
                    // stays numeric. The invariant culture makes "1,5" text, while "1e-3" and
                    // "NaN" are numbers.
                    if (cell.Length > 0 && !double.TryParse(cell, NumberStyles.Float, CultureInfo.InvariantCulture, out double _)) {
                        numeric[j] = false;
                    }
                }
            }
            // For example, flags true, false, true become kinds 0, 3, 0.
            return numeric.Select(b => b ? 0 : 3).ToArray();
        }
    }
}
