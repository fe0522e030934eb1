using PerseusApi.Document;
using PerseusApi.Generic;
using System.Text;
using System.Windows.Controls;

namespace PerseusLib.Data.Document
{
    /// <summary>
    /// Interaction logic for DocumentControl.xaml
    /// </summary>
    public partial class DocumentControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentControl"/> class.
        /// </summary>
        public DocumentControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        /// <param name="mdata">The interface for IData.</param>
        public void SetData(IData mdata)
        {
            // Throws InvalidCastException for any IData that is not a DocumentData; a null mdata
            // passes the cast and fails on the Text check.
            DocumentData document = (DocumentData)mdata;

            // Null or empty text leaves the control unchanged.
            if (document.Text == null || document.Text.Count < 1)
            {
                return;
            }

            // Create a large string buffer for all the text in the list
            StringBuilder sb = new StringBuilder();

            // Iterate through the list and append each string to the StringBuilder
            foreach (string s in document.Text)
            {
                // Pieces are joined with no separator, so any line breaks must already be in the
                // strings.
                sb.Append(s);
            }

            // After the StringBuilder has been filled:
            // Append the string to the TextBox
            this.TextBox.AppendText(sb.ToString());
        }
    }
}
