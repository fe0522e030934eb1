/*
 * Activity node that takes a matrix on every input slot and types its outputs by position: slot 0
 * carries the node's own DataType, slots 1 to nSupplTables carry matrices, and every later slot
 * carries documents.
 */
namespace PerseusLib.Workflow {
    using System;
    using PerseusApi.Generic;

    [Serializable]
    internal class FromMatrixNode : ActivityNode {
        private readonly int nSupplTables;

        internal FromMatrixNode(int nSupplTables) {
            this.nSupplTables = nSupplTables;
        }

        internal override string TypeName {
            get { return "From matrix"; }
        }

        internal override DataType2 GetInputDataType(int index) {
            return DataType2.Matrix;
        }

        internal override DataType2 GetOutputDataType(int index) {
            if (index == 0) {
                return this.DataType;
            }
            // With nSupplTables = 2, indices 1 and 2 give Matrix and index 3 gives Document.
            return index <= this.nSupplTables ? DataType2.Matrix : DataType2.Document;
        }
    }
}
