/*
 * Activity node whose inputs all take the node's own DataType and whose outputs are typed by
 * position: slot 0 has the node's DataType, slots 1 to nSupplTables are matrices, and later slots
 * are documents.
 */
namespace PerseusLib.Workflow {
    using System;
    using PerseusApi.Generic;

    [Serializable]
    internal class MultiProcessingNode : ActivityNode {
        private readonly int nSupplTables;

        internal MultiProcessingNode(int nSupplTables) {
            this.nSupplTables = nSupplTables;
        }

        internal override string TypeName {
            get { return "Multi processing"; }
        }

        internal override DataType2 GetInputDataType(int index) {
            return this.DataType;
        }

        internal override DataType2 GetOutputDataType(int index) {
            if (index == 0) {
                return this.DataType;
            }
            // With nSupplTables = 0, every index above 0 gives Document.
            return index <= this.nSupplTables ? DataType2.Matrix : DataType2.Document;
        }
    }
}
