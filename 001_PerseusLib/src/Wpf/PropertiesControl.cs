/*
 * Builds a two-column WPF grid of bold labels beside wrapping values. Subclasses fill it one row
 * at a time through AddRow, and Clear empties it so the rows can be rebuilt.
 */
using System.Windows;
using System.Windows.Controls;

namespace PerseusLib.Wpf
{
    /// <summary>
    /// A list of labelled values, as the properties pane shows them.
    /// </summary>
    public abstract class PropertiesControl : UserControl
    {
        private readonly Grid grid = new Grid { Margin = new Thickness(4) };

        protected PropertiesControl()
        {
            // The label column sizes to its widest label and the value column takes the remaining
            // width, so long values wrap instead of widening the control.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            Content = grid;
        }

        protected void AddRow(string label, string value)
        {
            // The row count before the add is the new row's index, so rows stack in call order.
            int row = grid.RowDefinitions.Count;
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var labelBlock = new TextBlock { Text = label, FontWeight = FontWeights.Bold, Margin = new Thickness(2, 2, 8, 2) };
            var valueBlock = new TextBlock { Text = value, Margin = new Thickness(2), TextWrapping = TextWrapping.Wrap };
            Grid.SetRow(labelBlock, row);
            Grid.SetRow(valueBlock, row);
            Grid.SetColumn(valueBlock, 1);
            grid.Children.Add(labelBlock);
            grid.Children.Add(valueBlock);
        }

        public void Clear()
        {
            // Clearing the row definitions as well as the children makes the next AddRow start
            // again at row 0.
            grid.Children.Clear();
            grid.RowDefinitions.Clear();
        }
    }
}
