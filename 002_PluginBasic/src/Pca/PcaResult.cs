using System;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms.Integration;
using BaseLib.Forms.Table;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PluginBasic.Pca {
    /// <summary>
    /// The principal components of mdata's expression values (n rows, m columns): u (n x m) holds
    /// the loadings of the rows, v (m x m) the projections of the columns, w the percentage of the
    /// variance each component explains and means the row means, so that the sum over h of
    /// u[i,h]*v[j,h] plus means[i] is the value [i,j]. order lists the components by w, largest
    /// first; a display position (as in "Component 1") goes through order to the raw column of u
    /// and v. The loadings table has a row per matrix row and the projections table a row per
    /// expression column, with the look of the point (color, symbol type and size, and type and
    /// size in 3D). correlationTable lists the values of the category columns with their counts.
    /// Serializable, as it is saved with the session.
    /// </summary>
    [Serializable]
    public class PcaResult : IAnalysisResult {
        /// <summary>
        /// Components with values in the tables, as many as the control offers.
        /// </summary>
        private const int maxTableComponents = 20;
        internal readonly IMatrixData mdata;
        internal readonly double[,] u;
        internal readonly double[,] v;
        internal readonly double[] w;
        internal readonly int[] order;
        internal readonly double[] means;
        internal readonly DataTable2 loadingsTable;
        internal readonly DataTable2 projectionsTable;
        internal readonly DataTable2 correlationTable;
        internal int loadingsColorIndex;
        internal int loadingsTypeIndex;
        internal int loadingsSizeIndex;
        internal int loadingsType3DIndex;
        internal int loadingsSize3DIndex;
        internal int projectionsColorIndex;
        internal int projectionsTypeIndex;
        internal int projectionsSizeIndex;
        internal int projectionsType3DIndex;
        internal int projectionsSize3DIndex;

        internal PcaResult(IMatrixData mdata, double[,] u, double[,] v, double[] w, double[] means) {
            this.mdata = mdata;
            this.u = u;
            this.v = v;
            this.w = w;
            this.means = means;
            // OrderBy is stable, so components of equal variance keep their order.
            order = Enumerable.Range(0, w.Length).OrderByDescending(h => w[h]).ToArray();
            loadingsTable = NewPointsTable("Loadings", out loadingsColorIndex, out loadingsTypeIndex, out loadingsSizeIndex,
                out loadingsType3DIndex, out loadingsSize3DIndex);
            FillLoadingsTable();
            projectionsTable = NewPointsTable("Projections", out projectionsColorIndex, out projectionsTypeIndex,
                out projectionsSizeIndex, out projectionsType3DIndex, out projectionsSize3DIndex);
            FillProjectionsTable();
            correlationTable = InitCategoriesTable();
        }

        public string Heading {
            get { return "PCA"; }
        }

        public UIElement CreateUiElement(Action<string> updateStatusLabel, Action<IData> newMatrix) {
            return new WindowsFormsHost {Child = new PcaControl(this, newMatrix)};
        }

        /// <summary>
        /// Rebuilds the data matrix from every component except the chosen ones: value[i,j] is the
        /// sum over kept h of u[i,h]*v[j,h], plus means[i]. For example, with u[i,·]=[1,2],
        /// v[j,·]=[3,4], means[i]=5 and raw component 0 removed, value[i,j] = 2*4 + 5 = 13.
        /// </summary>
        internal IMatrixData SubtractComponents(int[] indices) {
            // The dialog returns display positions, and order turns them into raw column indices
            // of u and v. The test against h below only works after this mapping.
            indices = order.SubArray(indices);
            // Array.BinarySearch gives correct answers only on a sorted array, so this sort must
            // stay after the mapping and before the loop.
            Array.Sort(indices);
            int n = u.GetLength(0);
            int m = u.GetLength(1);
            float[,] values = new float[n, m];
            for (int i = 0; i < n; i++) {
                for (int j = 0; j < m; j++) {
                    values[i, j] = 0;
                    for (int h = 0; h < m; h++) {
                        if (Array.BinarySearch(indices, h) < 0) {
                            values[i, j] += (float)(u[i, h] * v[j, h]);
                        }
                    }
                    // The row mean is added after the sum, so removing every component leaves each
                    // value equal to its row mean.
                    values[i, j] += (float)means[i];
                }
            }
            // The clone leaves mdata untouched. Only the copy gets the new values and is handed
            // on.
            IMatrixData data = (IMatrixData)mdata.Clone();
            data.ExpressionValues = values;
            return data;
        }

        /// <summary>
        /// The look columns first; every point starts as a black filled circle (symbol type 1) of
        /// size 4, in 2D and 3D alike.
        /// </summary>
        private static DataTable2 NewPointsTable(string name, out int colorIndex, out int typeIndex, out int sizeIndex,
            out int type3DIndex, out int size3DIndex) {
            DataTable2 table = new DataTable2(name, "");
            table.AddColumn("Color", 50, ColumnType.Color);
            table.AddColumn("Symbol type", 50, ColumnType.Integer);
            table.AddColumn("Symbol size", 50, ColumnType.Integer);
            table.AddColumn("3D symbol type", 50, ColumnType.Integer);
            table.AddColumn("3D symbol size", 50, ColumnType.Integer);
            colorIndex = table.GetColumnIndex("Color");
            typeIndex = table.GetColumnIndex("Symbol type");
            sizeIndex = table.GetColumnIndex("Symbol size");
            type3DIndex = table.GetColumnIndex("3D symbol type");
            size3DIndex = table.GetColumnIndex("3D symbol size");
            return table;
        }

        private static DataRow2 NewPoint(DataTable2 table) {
            DataRow2 row = table.NewRow();
            row[0] = Color.Black;
            row[1] = 1;
            row[2] = 4;
            row[3] = 1;
            row[4] = 4;
            return row;
        }

        /// <summary>
        /// After the look: the row's text columns and its category values (joined by ';'), then
        /// its loadings of the first components by display position.
        /// </summary>
        private void FillLoadingsTable() {
            foreach (string name in mdata.StringColumnNames) {
                loadingsTable.AddColumn(name, 100, ColumnType.Text);
            }
            foreach (string name in mdata.CategoryColumnNames) {
                loadingsTable.AddColumn(name, 100, ColumnType.Text);
            }
            int k = AddComponentColumns(loadingsTable);
            for (int i = 0; i < mdata.RowCount; i++) {
                DataRow2 row = NewPoint(loadingsTable);
                int col = 5;
                foreach (string[] s in mdata.StringColumns) {
                    row[col++] = s[i];
                }
                for (int c = 0; c < mdata.CategoryColumnCount; c++) {
                    row[col++] = StringUtils.Concat(";", mdata.GetCategoryColumnEntryAt(c, i));
                }
                for (int h = 0; h < k; h++) {
                    row[col++] = u[i, order[h]];
                }
                loadingsTable.AddRow(row);
            }
        }

        /// <summary>
        /// After the look: the column's name and its category row values (joined by ';'), then
        /// its projections on the first components by display position.
        /// </summary>
        private void FillProjectionsTable() {
            projectionsTable.AddColumn("Name", 100, ColumnType.Text);
            foreach (string name in mdata.CategoryRowNames) {
                projectionsTable.AddColumn(name, 100, ColumnType.Text);
            }
            int k = AddComponentColumns(projectionsTable);
            for (int j = 0; j < mdata.ExpressionColumnCount; j++) {
                DataRow2 row = NewPoint(projectionsTable);
                int col = 5;
                row[col++] = mdata.ExpressionColumnNames[j];
                for (int c = 0; c < mdata.CategoryRowCount; c++) {
                    row[col++] = StringUtils.Concat(";", mdata.GetCategoryRowEntryAt(c, j));
                }
                for (int h = 0; h < k; h++) {
                    row[col++] = v[j, order[h]];
                }
                projectionsTable.AddRow(row);
            }
        }

        private int AddComponentColumns(DataTable2 table) {
            int k = Math.Min(maxTableComponents, order.Length);
            for (int h = 0; h < k; h++) {
                table.AddColumn("Component " + (h + 1), 80, ColumnType.Numeric);
            }
            return k;
        }

        /// <summary>
        /// Each value of every category column with how many rows carry it, as the control lists
        /// the category rows for the projections: a row with several values counts once for each.
        /// The "Type" and "Name" columns map a row back to the points.
        /// </summary>
        private DataTable2 InitCategoriesTable() {
            DataTable2 table = new DataTable2("Categories", "");
            table.AddColumn("Type", 70, ColumnType.String);
            table.AddColumn("Name", 250, ColumnType.String);
            table.AddColumn("Size", 40, ColumnType.Integer);
            for (int c = 0; c < mdata.CategoryColumnCount; c++) {
                string[] values = mdata.GetCategoryColumnAt(c).Concat().UniqueValuesAndCounts(out int[] counts);
                for (int i = 0; i < values.Length; i++) {
                    DataRow2 row = table.NewRow();
                    row["Type"] = mdata.CategoryColumnNames[c];
                    row["Name"] = values[i];
                    row["Size"] = counts[i];
                    table.AddRow(row);
                }
            }
            return table;
        }
    }
}
