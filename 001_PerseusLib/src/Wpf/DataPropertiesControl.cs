using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusLib.Workflow;

namespace PerseusLib.Wpf
{
    /// <summary>
    /// The properties of the data node selected in the workflow: the data's name, description,
    /// origin, user and creation date, and for a matrix its size.
    /// </summary>
    public class DataPropertiesControl : PropertiesControl
    {
        /// <summary>
        /// The data may be null when no tab shows it; then only the node is described.
        /// </summary>
        public void Init(IData data, DataNode node)
        {
            Clear();
            AddRow("Node", node.DisplayName);
            if (data == null)
            {
                return;
            }
            AddRow("Name", data.Name);
            AddRow("Description", data.Description);
            AddRow("Origin", data.Origin);
            AddRow("User", data.User);
            AddRow("Created", data.CreationDate.ToString());
            var mdata = data as IMatrixData;
            if (mdata != null)
            {
                AddRow("Rows", mdata.RowCount.ToString());
                AddRow("Columns", (mdata.ExpressionColumnCount + mdata.CategoryColumnCount + mdata.NumericColumnCount +
                    mdata.StringColumnCount + mdata.MultiNumericColumnCount).ToString());
            }
        }
    }
}
