/*
 * Loads a temporary text file through the upload plugin found by the name "Generic matrix upload".
 * The file path is dropped on the plugin's first drop target and the load action runs at once on
 * the calling thread. The first test checks how each kind of column is read and where NaN appears,
 * and the second checks the error for a file that does not exist.
 */
using System;
using System.IO;
using BaseLib.Param;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusLib;
using PerseusLib.Data.Matrix;
using Xunit;

namespace PerseusTests {
    /// <summary>
    /// A file loaded as the main window loads a dropped one: through the upload named "Generic
    /// matrix upload", with the file dropped on its parameters.
    /// </summary>
    public class UploadTests {
        private static MatrixData Load(string file, out ProcessInfo pinfo) {
            var upload = PerseusUtil.GetPluginByName<IMatrixUpload>("Generic matrix upload");
            string err = null;
            Parameters param = upload.GetParameters(ref err);
            // The first drop target takes the path, just as a file dropped on the dialog would.
            param.GetDropTargets()[0].Drop(file);
            var mdata = new MatrixData();
            pinfo = new ProcessInfo(new Settings(), s => { }, i => { });
            // CreateLoadAction returns a delegate; calling it directly runs the load on this
            // thread, and any failure is reported in pinfo.
            mdata.CreateLoadAction(upload, param, pinfo)();
            return mdata;
        }

        [Fact]
        public void UploadReadsColumnsOfEachKindFromTheFile() {
            // A GUID name in the temp folder keeps separate runs from colliding over the file.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            // The text opens with an empty line and has a comment line that must not become a row,
            // so three data rows remain. The "Intensity " prefix is expected to be cut from the
            // expression column names. The "NaN" cell and g3's empty second cell both read as NaN.
            File.WriteAllText(file, "\nIntensity A\tIntensity B\tGene\n1\t2.5\tg1\n# a comment\nNaN\t4\tg2\n3\t\tg3\n");
            try {
                MatrixData mdata = Load(file, out ProcessInfo pinfo);
                Assert.Null(pinfo.ErrString);
                Assert.Equal(3, mdata.RowCount);
                Assert.Equal(new[] { "A", "B" }, mdata.ExpressionColumnNames);
                Assert.Equal(new float[] { 1, 2.5f }, mdata.GetExpressionRow(0));
                Assert.True(float.IsNaN(mdata[1, 0]));
                Assert.True(float.IsNaN(mdata[2, 1]));
                Assert.Equal(new[] { "Gene" }, mdata.StringColumnNames);
                Assert.Equal(new[] { "g1", "g2", "g3" }, mdata.StringColumns[0]);
                Assert.Equal(file, mdata.Origin);
            } finally {
                // The file is deleted even when an assert fails.
                File.Delete(file);
            }
        }

        [Fact]
        public void UploadOfAMissingFileIsReported() {
            // The name is fresh and never written, so the file does not exist.
            Load(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt"), out ProcessInfo pinfo);
            Assert.StartsWith("File ", pinfo.ErrString);
        }
    }
}
