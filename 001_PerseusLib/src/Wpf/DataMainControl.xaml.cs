/*
 * A WPF control that shows one data set in tab 0 and adds a tab for each analysis result. The
 * results list is kept in step with the tabs after the first, so result i sits in tab i+1. Status
 * text goes through a callback set by SetStatusLabel, and updates are dropped until one is set.
 * Dispose releases the data once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using PerseusApi.Generic;
using PerseusLib.Data;
using PerseusLib.Workflow;

namespace PerseusLib.Wpf
{
    public partial class DataMainControl
    {
        private Action<string> statusLabel;
        private readonly List<IAnalysisResult> results = new List<IAnalysisResult>();

        public InternalData Data { get; private set; }

        public DataMainControl(InternalData mdata)
        {
            InitializeComponent();
            Data = mdata;
            Action<IData> setData;
            // CreateControl hands back both the view and, through the out parameter, a setter that
            // fills it. The data is pushed into the view only after the view is placed in tab 0.
            var resultControl = mdata.CreateControl(out setData);
            TabPage1.Content = resultControl;
            setData(mdata);
        }

        public int ResultCount { get { return results.Count; } }

        public DataType2 DataType { get { return Data.DataType2; } }
        public int Id { get { return Data.Id; } }
        public void SetResultControl(IAnalysisResult result, Action<InternalData> newData)
        {
            results.Add(result);
            var page = AddTabPage(result.Heading);
            page.Content = result.CreateUiElement(UpdateStatusLabel,
                data =>
                {
                    // Data produced inside the result's view is cast to InternalData before it is
                    // passed on, so any other IData type throws here.
                    newData((InternalData) data);
                });
        }
    

        internal void UpdateStatusLabel(string text)
        {
            if (statusLabel != null)
            {
                statusLabel(text);
            }
        }


        private TabItem AddTabPage(string text)
        {
            // TabIndex is the tab count before the add, which is the new tab's own position: with
            // the data tab and two results, the new tab gets 3 and its result is results[2].
            var newPage = new TabItem { Name = "tabPage", TabIndex = TabControl.Items.Count, Header = text};
            TabControl.Items.Add(newPage);
            return newPage;
        }

        /// <summary>
        /// Removes the tab and its result, which sits one place before it because tab 0 shows the
        /// data.
        /// </summary>
        internal void RemoveTab(int index)
        {
            TabControl.Items.RemoveAt(index);
            results.RemoveAt(index - 1);
        }

        public void SetStatusLabel(Action<string> status)
        {
            statusLabel = status;
        }

        public DataInfo GetDataInfo()
        {
            return new DataInfo { Data = Data, Title = Data.Name, Results = results };
        }

        public void ShowTab(int tabInd)
        {
            TabControl.SelectedIndex = tabInd;
        }

        public int SelectedIndex { get { return TabControl.SelectedIndex; } }

        public void Dispose()
        {
            // Data is set to null after release, so a second Dispose call does nothing.
            if (Data != null)
            {
                Data.Dispose();
                Data = null;
            }
        }
    }
}
