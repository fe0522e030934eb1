/*
 * Holds the computed logo data and, when the host asks for a view, wraps a new SequenceLogoControl
 * in a WindowsFormsHost so it can sit inside a WPF interface.
 */
using System.Windows.Forms.Integration;
using System.Windows;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PluginBasic.SeqLogo
{
    using System;

    /// <summary>
    /// Serializable, so every field, including the source matrix, is part of its serialized state.
    /// </summary>
    [Serializable]
    public class SequenceLogoResult : IAnalysisResult
    {
        private readonly string[] plotNames;
        private readonly float[][,] plotDatas;
        private readonly float[][] scaleFactors;
        private readonly float[][,] pvals;
        private readonly int[] sums;
        private readonly IMatrixData mdata;
        private readonly string heading;

        public SequenceLogoResult(string[] plotNames, float[][,] plotDatas, float[][] scaleFactors, float[][,] pvals,
            int[] sums, IMatrixData mdata, string heading)
        {
            this.plotNames = plotNames;
            this.plotDatas = plotDatas;
            this.scaleFactors = scaleFactors;
            this.pvals = pvals;
            this.sums = sums;
            this.mdata = mdata;
            this.heading = heading;
        }

        public UIElement CreateUiElement(Action<string> updateStatusLabel, Action<IData> newMatrix)
        {
            // Each call builds a new control from the same arrays, and newMatrix becomes its
            // export callback. The control's constructor takes mdata before sums, the reverse of
            // this class's constructor.
            return new WindowsFormsHost
            {
                Child =
                    new SequenceLogoControl(plotNames, plotDatas, scaleFactors, pvals, mdata, sums, newMatrix)
            };
        }

        public string Heading
        {
            get { return heading; }
        }
    }
}
