/*
 * Keeps a finished overlap analysis and builds its view on request. The constructor stores every
 * array and the input matrix by reference, unchanged. CreateUiElement wraps a new VennControl, fed
 * with all of them plus the newMatrix callback, in a WindowsFormsHost, so the Windows Forms
 * control can sit in a WPF element tree.
 */
using System;
using System.Windows;
using System.Windows.Forms.Integration;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PluginBasic.Venn;

namespace PluginBasic.NumVenn {
    [Serializable]
    public class VennResult : IAnalysisResult {
        private readonly string[] colNames;
        private readonly bool[][] catCols;
        private readonly double[] countCol;
        private readonly int[] totalCounts, exclusiveCounts, countStat;
        private readonly IMatrixData data;
        private readonly int[][] totalsInds, exclusiveInds, occurenceInds, combinationsInds;

        public VennResult(string[] colNames, bool[][] catCols, double[] countCol, int[] totalCounts,
            int[] exclusiveCounts, int[] countStat, IMatrixData data, int[][] totalsInds, int[][] exclusiveInds,
            int[][] occurenceInds, int[][] combinationsInds) {
            this.colNames = colNames;
            this.catCols = catCols;
            this.countCol = countCol;
            this.totalCounts = totalCounts;
            this.exclusiveCounts = exclusiveCounts;
            this.countStat = countStat;
            this.data = data;
            this.totalsInds = totalsInds;
            this.exclusiveInds = exclusiveInds;
            this.occurenceInds = occurenceInds;
            this.combinationsInds = combinationsInds;
        }

        /// <summary>
        /// Each call makes a new VennControl over the same stored arrays and matrix, so every view
        /// shares that data.
        /// </summary>
        public UIElement CreateUiElement(Action<string> updateStatusLabel, Action<IData> newMatrix) {
            return new WindowsFormsHost {Child = new VennControl(colNames, catCols, countCol, totalCounts, exclusiveCounts, countStat, data, totalsInds, exclusiveInds, occurenceInds, combinationsInds, newMatrix)};
        }

        public string Heading => "Venn";
    }
}
