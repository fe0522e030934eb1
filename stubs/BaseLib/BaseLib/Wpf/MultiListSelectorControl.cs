// Stand-in for the WPF controls of the outside libraries: only the members this project calls.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BaseLib.Wpf {
	/// <summary>
	/// Sorts a list of items into categories: each item is in at most one category, chosen in a
	/// drop-down beside it.
	/// </summary>
	public class MultiListSelectorControl : UserControl {
		private string[] categories = new string[0];
		private int[] itemCategories = new int[0];
		private string[] itemNames = new string[0];

		public string[] items {
			get { return itemNames; }
			set {
				itemNames = value;
				itemCategories = Enumerable.Repeat(-1, value.Length).ToArray();
				Build();
			}
		}

		public void Init(IList<string> items1, string[] categories1) {
			categories = categories1;
			items = items1.ToArray();
		}

		/// <summary>
		/// New items with the categories kept; nothing is selected.
		/// </summary>
		public void Init(string[] items1) {
			items = items1;
		}

		/// <summary>
		/// The indices of the items in that category, in item order.
		/// </summary>
		public int[] GetSelectedIndices(int category) {
			return Enumerable.Range(0, itemCategories.Length).Where(i => itemCategories[i] == category).ToArray();
		}

		public void SetSelected(int category, int index, bool selected) {
			if (selected) {
				itemCategories[index] = category;
			} else if (itemCategories[index] == category) {
				itemCategories[index] = -1;
			}
			Build();
		}

		private void Build() {
			Grid grid = new Grid();
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			List<string> choices = new List<string> { "" };
			choices.AddRange(categories);
			for (int i = 0; i < itemNames.Length; i++) {
				int index = i;
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				TextBlock name = new TextBlock { Text = itemNames[i], Margin = new Thickness(2), VerticalAlignment = VerticalAlignment.Center };
				ComboBox category = new ComboBox { ItemsSource = choices, SelectedIndex = itemCategories[i] + 1, Margin = new Thickness(2) };
				category.SelectionChanged += (sender, args) => itemCategories[index] = category.SelectedIndex - 1;
				Grid.SetRow(name, i);
				Grid.SetRow(category, i);
				Grid.SetColumn(category, 1);
				grid.Children.Add(name);
				grid.Children.Add(category);
			}
			Content = new ScrollViewer { Content = grid, MaxHeight = 400, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
		}
	}
}
