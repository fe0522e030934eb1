/*
 * Presents a network's edges as a virtual table whose row count is the network's EdgeCount.
 * Columns are added in groups in a fixed order: categorical, numeric, text, then multi-numeric,
 * each 60 wide and carrying the network's own name and description. A "Type" annotation row labels
 * every column in the same order, so its entries line up with the columns. GetRowData builds an
 * empty list and returns it as an array.
 */
using System.Collections.Generic;
using BaseLib.Forms.Table;
using PerseusLib.Api.NetworkApi;

namespace PerseusLib.Data.Network
{
    public class EdgesTable : VirtualDataTable
    {
        private readonly INetworkData ndata;

        /// <summary>
        /// Columns have to exist before the type row is built, because the annotation row is filled
        /// by column position.
        /// </summary>
        public EdgesTable(INetworkData ndata) : base(ndata.Name, ndata.Description, ndata.EdgeCount)
        {
            this.ndata = ndata;
            CreateColumns();
            CreateTypeRow();
        }

        /// <summary>
        /// j runs across all four groups. For example, with 2 categorical and 1 numeric column,
        /// positions 0 and 1 get "Category" and position 2 gets "Numeric".
        /// </summary>
        private void CreateTypeRow()
        {
            DataAnnotationRow row = NewAnnotationRow();
            int j = 0;
            for (int i = 0; i < ndata.EdgeCategoryColumnCount; i++)
            {
                row[j++] = "Category";
            }
            for (int i = 0; i < ndata.EdgeNumericColumnCount; i++)
            {
                row[j++] = "Numeric";
            }
            for (int i = 0; i < ndata.EdgeStringColumnCount; i++)
            {
                row[j++] = "Text";
            }
            for (int i = 0; i < ndata.EdgeMultiNumericColumnCount; i++)
            {
                row[j++] = "Multi-numeric";
            }
            AddAnnotationRow(row, "Type", "Type of the column.");
        }

        /// <summary>
        /// The name and description arrays are indexed by the matching count property, so each
        /// array must hold at least that many entries.
        /// </summary>
        private void CreateColumns()
        {
            for (int i = 0; i < ndata.EdgeCategoryColumnCount; i++)
            {
                AddColumn(ndata.EdgeCategoryColumnNames[i], 60, ColumnType.Categorical, ndata.EdgeCategoryColumnDescriptions[i]);
            }
            for (int i = 0; i < ndata.EdgeNumericColumnCount; i++)
            {
                AddColumn(ndata.EdgeNumericColumnNames[i], 60, ColumnType.Numeric, ndata.EdgeNumericColumnDescriptions[i]);
            }
            for (int i = 0; i < ndata.EdgeStringColumnCount; i++)
            {
                AddColumn(ndata.EdgeStringColumnNames[i], 60, ColumnType.String, ndata.EdgeStringColumnDescriptions[i]);
            }
            for (int i = 0; i < ndata.EdgeMultiNumericColumnCount; i++)
            {
                AddColumn(ndata.EdgeMultiNumericColumnNames[i], 60, ColumnType.MultiNumeric, ndata.EdgeMultiNumericColumnDescriptions[i]);
            }
        }

        /// <summary>
        /// The row index is not used.
        /// </summary>
        public override object[] GetRowData(int row)
        {
            List<object> values = new List<object>();
            return values.ToArray();
        }
    }
}
