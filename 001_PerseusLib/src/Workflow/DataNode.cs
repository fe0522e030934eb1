/*
 * A workflow node for one data item that also holds a row of analyses attached to that data. Each
 * analysis's name, image, parameters and time span sit at the same index of four parallel lists,
 * which AddAnalysis appends to together. Hits records the clicked component: 0 is the data itself,
 * and k is analysis k-1, which also matches output index k. RemoveSelectedAnalysis relies on that
 * recorded component, so a hit on an analysis must come first.
 */
namespace PerseusLib.Workflow
{
    using Data;
    using PerseusApi.Generic;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    [System.Serializable]
    public class DataNode : WorkflowNode
    {
        internal List<string> analysisNames = new List<string>();
        internal List<Bitmap> analysisImages = new List<Bitmap>();
        internal List<BaseLib.Param.Parameters> analysisParameters = new List<BaseLib.Param.Parameters>();
        internal List<System.TimeSpan> analysisTimeSpans = new List<System.TimeSpan>();
        internal int selectedComponent;
        internal int id = -1;
        internal string description;
        internal bool showDescription;

        internal override int Width
        {
            get
            {
                // Each component gets a 19-pixel slot, with at least 100 overall; for example, 6
                // analyses give 19 * 7 = 133.
                return System.Math.Max(100, 19 * (AnalysisCount + 1));
            }
        }

        internal override int Height
        {
            get
            {
                // With analyses there are two 19-pixel rows: the data on top and the analysis
                // strip below.
                return HasAnalysis ? 38 : 19;
            }
        }

        internal bool HasAnalysis
        {
            get
            {
                return analysisNames.Count > 0;
            }
        }

        internal int AnalysisCount
        {
            get
            {
                return analysisNames.Count;
            }
        }

        internal string DisplayName
        {
            get
            {
                // The description replaces the name only when it is switched on and not empty.
                if (showDescription && !string.IsNullOrEmpty(description))
                {
                    return description;
                }
                return name;
            }
        }

        internal DataNode(PerseusLib.Data.InternalData data)
        {
            this.id = data.Id;
            this.DataType = data.DataType2;
            this.icon = data.WorkflowImage;
            // The name is the type name with the Id appended directly.
            this.name = data.TypeName + data.Id;
        }

        internal override DataType2 GetInputDataType(int index)
        {
            // Every input and output slot carries the node's own data type, whatever the index.
            return DataType;
        }

        internal override DataType2 GetOutputDataType(int index)
        {
            return DataType;
        }

        internal override bool Hits(int x1, int y1)
        {
            bool result = base.Hits(x1, y1);
            if (result)
            {
                selectedComponent = GetComponentAt(x1, y1);
            }
            return result;
        }

        private int GetComponentAt(int x1, int y1)
        {
            if (!HasAnalysis)
            {
                return 0;
            }
            // A click in the upper half always selects the data component.
            if (y1 < y + Height / 2)
            {
                return 0;
            }
            // Splits the width into AnalysisCount+1 equal slots; with width 100 and 3 analyses, an
            // offset of 60 gives 60/100*4 = 2.4, so component 2.
            int component = (int)((double)(x1 - x) / Width * (AnalysisCount + 1.0));
            component = System.Math.Max(component, 0);
            component = System.Math.Min(component, AnalysisCount);
            return component;
        }

        internal void AddAnalysis(string name, Bitmap buttonImage, BaseLib.Param.Parameters parameters, System.TimeSpan timeSpan)
        {
            analysisNames.Add(name);
            analysisImages.Add(buttonImage);
            analysisParameters.Add(parameters);
            analysisTimeSpans.Add(timeSpan);
            // Calls EnsureOutput with the new analysis count, so outputs line up with the
            // analyses.
            EnsureOutput(analysisNames.Count);
        }

        internal void RemoveSelectedAnalysis()
        {
            // Component 0 is the data, so analysis indices are one lower; selectedComponent must
            // be at least 1.
            int analysisIndex = selectedComponent - 1;
            // Edges leaving later outputs shift down by one so they stay on the same analysis
            // after that output is removed.
            for (int i = selectedComponent + 1; i < outputEdges.Count; i++)
            {
                foreach (WorkflowEdge e in outputEdges[i])
                {
                    e.fromOutputIndex--;
                }
            }
            analysisNames.RemoveAt(analysisIndex);
            analysisImages.RemoveAt(analysisIndex);
            analysisParameters.RemoveAt(analysisIndex);
            analysisTimeSpans.RemoveAt(analysisIndex);
            outputEdges.RemoveAt(selectedComponent);
            selectedComponent = 0;
        }
    }
}
