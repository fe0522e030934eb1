using System;
using BaseLib.Param;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusLib.Data.Matrix;
using Xunit;

namespace PerseusTests {
    public class ProcessingTests {
        internal static MatrixData Matrix(float[,] values) {
            var mdata = new MatrixData();
            mdata.Clear();
            mdata.ExpressionValues = values;
            mdata.IsImputed = new bool[values.GetLength(0), values.GetLength(1)];
            for (int j = 0; j < values.GetLength(1); j++) {
                mdata.ExpressionColumnNames.Add("Col" + j);
                mdata.ExpressionColumnDescriptions.Add("");
            }
            return mdata;
        }

        /// <summary>
        /// Runs the processing on the matrix as the workflow does, through the matrix's processing
        /// action, with the parameters the processing offers and the changes the test makes.
        /// </summary>
        internal static ProcessInfo Process(IMatrixProcessing processing, MatrixData mdata, Action<Parameters> setParameters) {
            string err = null;
            Parameters param = mdata.GetProcessingParameters(processing, ref err);
            Assert.Null(err);
            setParameters(param);
            var pinfo = new ProcessInfo(new Settings(), s => { }, i => { }, processing.GetMaxThreads(param), null);
            mdata.CreateProcessingAction(processing, param, pinfo)();
            return pinfo;
        }

        /// <summary>
        /// Runs the analysis of that name on the matrix as the main window does, through the
        /// matrix's analysis action, with the parameters the analysis offers and the changes the
        /// test makes.
        /// </summary>
        internal static IAnalysisResult Analyze(string name, MatrixData mdata, Action<Parameters> setParameters, out ProcessInfo pinfo) {
            var analysis = Plugins.Get<IMatrixAnalysis>(name);
            string err = null;
            Parameters param = mdata.GetAnalysisParameters(analysis, ref err);
            Assert.Null(err);
            setParameters(param);
            pinfo = new ProcessInfo(new Settings(), s => { }, i => { }, 1, null);
            return mdata.CreateAnalysisAction(analysis, param, pinfo)();
        }

        [Fact]
        public void ClusterNormalizationRemovesTheProfileOfEachCluster() {
            // Two clusters of profile shapes, rising and falling; within each, the rows differ
            // only in level and spread, so removing the cluster's profile leaves each row's mean.
            MatrixData mdata = Matrix(new float[,] { { 1, 2, 3 }, { 3, 2, 1 }, { 2, 4, 6 }, { 6, 4, 2 } });
            ProcessInfo pinfo = Process(Plugins.Get<IMatrixProcessing>("Cluster normalization"), mdata,
                p => p.GetIntParam("Number of clusters").Value = 2);
            Assert.Null(pinfo.ErrString);
            float[,] expected = { { 2, 2, 2 }, { 2, 2, 2 }, { 4, 4, 4 }, { 4, 4, 4 } };
            for (int i = 0; i < 4; i++) {
                for (int j = 0; j < 3; j++) {
                    Assert.Equal(expected[i, j], mdata[i, j], 4);
                }
            }
            // One cluster leaves no merge to cut between; the table is left as it was.
            mdata = Matrix(new float[,] { { 1, 2 }, { 2, 1 }, { 3, 3 } });
            pinfo = Process(Plugins.Get<IMatrixProcessing>("Cluster normalization"), mdata, p => p.GetIntParam("Number of clusters").Value = 1);
            Assert.NotNull(pinfo.ErrString);
            Assert.Equal(1, mdata[0, 0]);
        }

        [Fact]
        public void KmeansGivesWellSeparatedGroupsTwoLabels() {
            MatrixData mdata = Matrix(new float[,] { { 0, 0 }, { 10, 10 }, { 0.2f, 0.1f }, { 10.1f, 9.9f }, { 0.1f, 0.3f } });
            ProcessInfo pinfo = Process(Plugins.Get<IMatrixProcessing>("Generic clustering"), mdata,
                p => p.GetIntParam("Number of clusters").Value = 2);
            Assert.Null(pinfo.ErrString);
            Assert.Equal("Clusters", mdata.CategoryColumnNames[0]);
            string[][] labels = mdata.GetCategoryColumnAt(0);
            Assert.Equal(labels[0], labels[2]);
            Assert.Equal(labels[0], labels[4]);
            Assert.Equal(labels[1], labels[3]);
            Assert.NotEqual(labels[0], labels[1]);
            Assert.StartsWith("Cluster ", labels[0][0]);
        }
    }
}
