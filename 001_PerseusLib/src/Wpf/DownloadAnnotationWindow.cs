/*
 * Builds a window with an address box, a Download button and a status line, all created in the
 * constructor. A click runs Download synchronously: it parses the address, creates the annotation
 * folder under the configuration path if needed, and saves the file there under the last segment
 * of the address path. The status line then shows either the saved path or the error message.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using BaseLib.Api;

namespace PerseusLib.Wpf
{
    /// <summary>
    /// Downloads an annotation file into the annotation folder beside the program's configuration.
    /// The address comes from the "AnnotationSource" setting of the program's configuration file
    /// and can be edited before the download.
    /// </summary>
    public class DownloadAnnotationWindow : Window
    {
        private readonly TextBox sourceTextBox;
        private readonly TextBlock statusText = new TextBlock { Margin = new Thickness(4), TextWrapping = TextWrapping.Wrap };

        public DownloadAnnotationWindow()
        {
            Title = "Annotation download";
            Width = 500;
            SizeToContent = SizeToContent.Height;
            // A missing AnnotationSource setting gives an empty box rather than null, and Download
            // then fails in the Uri constructor and shows that message.
            sourceTextBox = new TextBox { Text = ConfigurationManager.AppSettings["AnnotationSource"] ?? "", Margin = new Thickness(4) };
            var downloadButton = new Button { Content = "Download", Width = 75, Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Right };
            downloadButton.Click += (sender, args) => Download();
            var panel = new StackPanel { Margin = new Thickness(4) };
            panel.Children.Add(new TextBlock { Text = "Address of the annotation file", Margin = new Thickness(4) });
            panel.Children.Add(sourceTextBox);
            panel.Children.Add(downloadButton);
            panel.Children.Add(statusText);
            Content = panel;
        }

        /// <summary>
        /// Recomputed on each read from FileUtils.GetConfigPath(); nothing is cached here.
        /// </summary>
        internal static string AnnotationFolder => Path.Combine(FileUtils.GetConfigPath(), "annotations");

        private void Download()
        {
            try
            {
                // Parsing comes first, so a malformed address fails before any folder is made.
                var source = new Uri(sourceTextBox.Text);
                Directory.CreateDirectory(AnnotationFolder);
                // The file keeps the last segment of the address path: a path ending in
                // /files/go.txt is saved as go.txt inside the annotation folder.
                string target = Path.Combine(AnnotationFolder, Path.GetFileName(source.LocalPath));
                using (var client = new WebClient())
                {
                    client.DownloadFile(source, target);
                }
                statusText.Text = "Saved " + target;
            }
            catch (Exception e)
            {
                // Any failure, whether in parsing, in creating the folder or in the download, ends
                // here, and only its message is shown; the window stays open for another try.
                statusText.Text = e.Message;
            }
        }
    }
}
