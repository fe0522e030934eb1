/*
 * Presents the nodes of a network as a virtual data table, with one row per node and one column
 * per node attribute, grouped as category, numeric, text, then multi-numeric. The constructor adds
 * the columns first and then a "Type" annotation row that follows the same group order, so each
 * annotation lines up with its column by position.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using PerseusLib.Api.NetworkApi;
using BaseLib.Forms.Table;
using BaseLib.Util;

namespace PerseusLib.Data.Network
{
    public class NodesTable : VirtualDataTable
    {
        /// <summary>
        /// Supplies the node count, per-kind column counts, names and descriptions used to shape
        /// the table.
        /// </summary>
        private readonly INetworkData ndata;
        public NodesTable(INetworkData ndata) : base(ndata.Name, ndata.Description, ndata.NodeCount)
        {
            this.ndata = ndata;
            CreateColumns();
            // Must run after the columns are added, since both walk the same counts in the same
            // order.
            CreateTypeRow();
        }

        private void CreateTypeRow()
        {
            var annotationRow = NewAnnotationRow();
            // Shared across all four loops. For example, 2 category and 3 numeric columns put
            // "Category" at 0–1 and "Numeric" at 2–4.
            int index = 0;
            for (int i = 0; i < ndata.NodeCategoryColumnCount; i++)
            {
                annotationRow[index++] = "Category";
            }
            for (int i = 0; i < ndata.NodeNumericColumnCount; i++)
            {
                annotationRow[index++] = "Numeric";
            }
            for (int i = 0; i < ndata.NodeStringColumnCount; i++)
            {
                annotationRow[index++] = "Text";
            }
            for (int i = 0; i < ndata.NodeMultiNumericColumnCount; i++)
            {
                annotationRow[index++] = "Multi-numeric";
            }
            AddAnnotationRow(annotationRow, "Type", "Type of the column.");
        }

        /// <summary>
        /// Every column gets width 60 and is visible. Each names and descriptions list must hold at
        /// least its kind's count of entries.
        /// </summary>
        private void CreateColumns()
        {
            for (int i = 0; i < ndata.NodeCategoryColumnCount; i++)
            {
                AddColumn(ndata.NodeCategoryColumnNames[i], 60, ColumnType.Category, ndata.NodeCategoryColumnDescriptions[i], Visibility.Visible);
            }
            for (int i = 0; i < ndata.NodeNumericColumnCount; i++)
            {
                AddColumn(ndata.NodeNumericColumnNames[i], 60, ColumnType.Numeric, ndata.NodeNumericColumnDescriptions[i], Visibility.Visible);
            }
            for (int i = 0; i < ndata.NodeStringColumnCount; i++)
            {
                AddColumn(ndata.NodeStringColumnNames[i], 60, ColumnType.Text, ndata.NodeStringColumnDescriptions[i], Visibility.Visible);
            }
            for (int i = 0; i < ndata.NodeMultiNumericColumnCount; i++)
            {
                AddColumn(ndata.NodeMultiNumericColumnNames[i], 60, ColumnType.MultiNumeric, ndata.NodeMultiNumericColumnDescriptions[i], Visibility.Visible);
            }
        }

        public override object[] GetRowData(int row)
        {
            var rowData = new List<object>();
            return rowData.ToArray();
        }
    }
}
