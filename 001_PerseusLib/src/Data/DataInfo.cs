/*
 * Serializable holder pairing one InternalData object with a title and a list of analysis results,
 * each exposed through a plain read-write property with no validation.
 */
using System;
using System.Collections.Generic;
using PerseusApi.Generic;

namespace PerseusLib.Data
{
    [Serializable]
    public class DataInfo
    {
        private InternalData data;
        private string title;
        private List<IAnalysisResult> results;

        public InternalData Data { get { return data; } set { data = value; } }
        public string Title { get { return title; } set { title = value; } }
        public List<IAnalysisResult> Results { get { return results; } set { results = value; } }
    }
}
