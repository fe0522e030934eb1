/*
 * Builds the Load, Processing, Analysis, Multi-processing and Export menus and toolbar buttons
 * from plugin activities, and finds those activities by loading DLLs from the program folder.
 * GetPlugins instantiates every type it can in matching assemblies, keeps those of the requested
 * kind and orders them by DisplayRank. AddStandardActivities then splits the activities by
 * interface and, for the kinds with headings, groups them into submenus ordered by a heading file
 * in the config folder. Helpers also filter dropped files, read an organism table and start
 * another process.
 */
namespace PerseusLib
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;

	using BaseLib.Api;
	using BaseLib.Util;

	using PerseusApi.Generic;

	using Utils;

	public static class PerseusUtil
	{
		/// <summary>
		/// Each kind that has activities gets its own submenu under menuItem, in the fixed order
		/// Load, Processing, Analysis, Multi-processing, Export, and a separator after its buttons
		/// on the strip; an activity implementing several interfaces appears under each.
		/// </summary>
		public static void AddStandardActivities(IList<IActivity> activities, ToolStripDropDownItem menuItem,
			ToolStrip strip, EventHandler clickUpload, EventHandler clickProcessing, EventHandler clickAnalysis,
			EventHandler clickMultiProcessing, EventHandler clickExport, string processingHeadingFile,
			string analysisHeadingFile, string multiProcessingHeadingFile)
		{
			// With no activities at all the whole menu is hidden and nothing is added to the
			// strip.
			if (!activities.Any())
			{
				menuItem.Visible = false;
				return;
			}
			// Load and Export list their activities flat, without heading submenus.
			var uploads = GetPluginsOfType<IUpload>(activities);
			if (uploads.Any())
			{
				var toolStripMenuItem = new ToolStripMenuItem
				{
					Size = new Size(164, 22),
					Text = "&Load"
				};
				menuItem.DropDownItems.Add(toolStripMenuItem);
				foreach (var upload in uploads)
				{
					AddActivity(upload, clickUpload, strip, toolStripMenuItem);
				}
				strip.Items.Add(new ToolStripSeparator());
			}
			var processings = GetPluginsOfType<IProcessing>(activities);
			if (processings.Any())
			{
				var toolStripMenuItem = new ToolStripMenuItem
				{
					Size = new Size(164, 22),
					Text = "&Processing"
				};
				menuItem.DropDownItems.Add(toolStripMenuItem);
				// Heading submenus come first, in heading-file order; activities with no heading
				// are then appended directly under the kind's menu by AddSubMenuRemaining.
				var headings = GetAllHeadings(processings, processingHeadingFile);
				foreach (var heading in headings)
				{
					AddToSubMenu(heading, toolStripMenuItem, GetActivitiesByHeading(heading, processings),
						clickProcessing, strip);
				}
				AddSubMenuRemaining(toolStripMenuItem, processings, clickProcessing, strip);
				strip.Items.Add(new ToolStripSeparator());
			}
			var analyses = GetPluginsOfType<IAnalysis>(activities);
			if (analyses.Any())
			{
				var toolStripMenuItem = new ToolStripMenuItem
				{
					Size = new Size(164, 22),
					Text = "&Analysis"
				};
				menuItem.DropDownItems.Add(toolStripMenuItem);
				var headings = GetAllHeadings(analyses, analysisHeadingFile);
				foreach (var heading in headings)
				{
					AddToSubMenu(heading, toolStripMenuItem, GetActivitiesByHeading(heading, analyses),
						clickAnalysis, strip);
				}
				AddSubMenuRemaining(toolStripMenuItem, analyses, clickAnalysis, strip);
				strip.Items.Add(new ToolStripSeparator());
			}
			var multiProcessings = GetPluginsOfType<IMultiProcessing>(activities);
			if (multiProcessings.Any())
			{
				var toolStripMenuItem = new ToolStripMenuItem
				{
					Size = new Size(164, 22),
					Text = "&Multi-processing"
				};
				menuItem.DropDownItems.Add(toolStripMenuItem);
				var headings = GetAllHeadings(multiProcessings, multiProcessingHeadingFile);
				foreach (var heading in headings)
				{
					AddToSubMenu(heading, toolStripMenuItem, GetActivitiesByHeading(heading, multiProcessings),
						clickMultiProcessing, strip);
				}
				AddSubMenuRemaining(toolStripMenuItem, multiProcessings, clickMultiProcessing, strip);
				strip.Items.Add(new ToolStripSeparator());
			}
			var exports = GetPluginsOfType<IExport>(activities);
			if (exports.Any())
			{
				var toolStripMenuItem = new ToolStripMenuItem
				{
					Size = new Size(164, 22),
					Text = "&Export"
				};
				menuItem.DropDownItems.Add(toolStripMenuItem);
				foreach (var export in exports)
				{
					AddActivity(export, clickExport, strip, toolStripMenuItem);
				}
				strip.Items.Add(new ToolStripSeparator());
			}
		}

		/// <summary>
		/// Only the menu item follows IsActive; the toolbar button's Enabled state is not set here.
		/// The item and the button share the click handler.
		/// </summary>
		public static void AddActivity(IActivity activity, EventHandler click, ToolStrip strip, ToolStripDropDownItem item)
		{
			var toolStripMenuItem = new ToolStripMenuItem
			{
				Name = activity.Name,
				Size = new Size(152, 22),
				Text = activity.Name
			};
			toolStripMenuItem.Click += click;
			toolStripMenuItem.Enabled = activity.IsActive;
			item.DropDownItems.Add(toolStripMenuItem);
			if (activity.HasButton)
			{
				var toolStripButton = new ToolStripButton
				{
					DisplayStyle = ToolStripItemDisplayStyle.Image,
					ImageTransparentColor = System.Drawing.Color.Magenta,
					Name = activity.Name,
					Size = new Size(23, 22),
					Text = activity.Name
				};
				toolStripButton.Click += click;
				strip.Items.Add(toolStripButton);
			}
		}

		/// <summary>
		/// Keeps the input order and casts each match, so the result holds only activities
		/// implementing T.
		/// </summary>
		public static T[] GetPluginsOfType<T>(this IList<IActivity> plugins) where T : IActivity
		{
			var list = new List<T>();
			foreach (IActivity plugin in plugins)
			{
				if (plugin is T)
				{
					list.Add((T)plugin);
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// When the build's version type is Zuil, every loaded activity is kept, inactive ones
		/// included; otherwise only active ones. The DisplayRank order from GetPlugins is
		/// preserved.
		/// </summary>
		public static IActivity[] GetActivePlugins() 
		{
			var plugins = new List<IActivity>();
			var actions = GetPlugins<IActivity>();
			foreach (var activity in actions)
			{
				if (BuildType.versionType.Equals(VersionType.Zuil) || activity.IsActive)
				{
					plugins.Add(activity);
				}
			}
			return plugins.ToArray();
		}

		/// <summary>
		/// Loads all plugins of type T on every call and returns the first whose Name matches
		/// exactly; with no match it throws.
		/// </summary>
		public static T GetPluginByName<T>(string name) where T : IActivity
		{
			foreach (var plugin in from plugin in GetPlugins<T>() where plugin.Name.Equals(name) select plugin)
			{
				return plugin;
			}
			throw new System.Exception("Never get here.");
		}

		/// <summary>
		/// Drops are accepted as Copy only when at least one dropped file passes GetValidFiles;
		/// drops that are not files are refused.
		/// </summary>
		public static void PerseusMainFormDragEnter(object sender, System.Windows.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, false);
				files = GetValidFiles(files);
				e.Effects = files.Length > 0 ? System.Windows.DragDropEffects.Copy : System.Windows.DragDropEffects.None;
				return;
			}
			e.Effects = System.Windows.DragDropEffects.None;
		}

		/// <summary>
		/// A single .sps file is accepted on its own; otherwise only .csv and .txt files pass,
		/// case-insensitively. For example, ["a.SPS"] is returned as is, while ["a.sps", "b.csv"]
		/// gives ["b.csv"].
		/// </summary>
		public static string[] GetValidFiles(string[] files)
		{
			if (files.Count() == 1 && files[0].ToLower().EndsWith(".sps"))
			{
				return files;
			}
			var list = new List<string>();
			foreach (string s in files)
			{
				string t = s.ToLower();
				if (t.EndsWith(".csv") || t.EndsWith(".txt"))
				{
					list.Add(s);
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// Starts Perseus.exe with no arguments and a hidden window, without waiting for it.
		/// </summary>
		internal static void StartNewInstance()
		{
			var startInfo = new System.Diagnostics.ProcessStartInfo("Perseus.exe", "")
			{
				WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden
			};
			var p = new System.Diagnostics.Process
			{
				StartInfo = startInfo
			};
			// startInfo is the same object assigned to p.StartInfo, so these settings still take
			// effect before Start.
			startInfo.CreateNoWindow = true;
			startInfo.UseShellExecute = false;
			p.Start();
		}

		internal static string GetPluginPath()
		{
			// The program's folder, ending in a separator.
			return AppDomain.CurrentDomain.BaseDirectory;
		}

		/// <summary>
		/// Collects distinct non-empty headings; null or empty ones are left to
		/// GetActivitiesWithoutHeading.
		/// </summary>
		public static string[] GetAllHeadings(IList<IActivityWithHeading> activities, string filename)
		{
			var set = new HashSet<string>();
			foreach (var activity in activities)
			{
				string heading = activity.Heading;
				if (!string.IsNullOrEmpty(heading))
				{
					set.Add(heading);
				}
			}
			return SortHeading(set.ToArray(), filename);
		}

		/// <summary>
		/// Each tab-separated line maps its second field (the id) to its first (the name); if an id
		/// repeats, the first line wins. A line with fewer than two fields makes split[1] throw
		/// IndexOutOfRangeException.
		/// </summary>
		public static System.Collections.Generic.Dictionary<string, string> GetOrganismTable()
		{
			string filename = FileUtils.GetConfigPath() + "\\perseus\\organisms.txt";
			using var sr = new System.IO.StreamReader(filename);
			var dict = new System.Collections.Generic.Dictionary<string, string>();
			string line;
			while ((line = sr.ReadLine()) != null)
			{
				var split = line.Split('\t');
				var name = split[0];
				var id = split[1];
				if (!dict.ContainsKey(id))
				{
					dict.Add(id, name);
				}
			}
			sr.Close();
			return dict;
		}

		/// <summary>
		/// The heading submenu is created even when no activity carries that heading.
		/// </summary>
		public static void AddToSubMenu(string header, ToolStripDropDownItem parent, IEnumerable<IActivity> activities, EventHandler click,
			ToolStrip strip)
		{
			var menuItem = new ToolStripMenuItem();
			parent.DropDownItems.Add(menuItem);
			menuItem.Size = new Size(70, 20);
			menuItem.Text = header;
			foreach (var activity in activities)
			{
				AddActivity(activity, click, strip, menuItem);
			}
		}

		public static void AddSubMenuRemaining(ToolStripDropDownItem parent, IEnumerable<IActivityWithHeading> activities,
			EventHandler click, ToolStrip strip)
		{
			foreach (var activity in GetActivitiesWithoutHeading(activities))
			{
				AddActivity(activity, click, strip, parent);
			}
		}

		static IEnumerable<string> GetPluginFiles()
		{
			string path = GetPluginPath();
			// Both prefixes are applied to the same folder, ignoring case as Windows does; a file
			// matching both would be listed twice.
			string[] dlls = System.IO.Directory.GetFiles(path, "*.dll");
			string[] pluginFiles = dlls.Where(f => System.IO.Path.GetFileName(f).ToUpperInvariant().StartsWith("PLUGIN")).ToArray();
			string[] perseusPluginFiles = dlls.Where(f => System.IO.Path.GetFileName(f).ToUpperInvariant().StartsWith("PERSEUSPLUGIN")).ToArray();
			// Files with the PLUGIN prefix come first here, but Sort later reorders all plugins by
			// DisplayRank.
			return pluginFiles.Concat(perseusPluginFiles);
		}

		static T[] GetPlugins<T>() where T : IActivity
		{
			var files = GetPluginFiles();
			var plugins = new List<T>();
			foreach (string f in files)
			{
				// The file name without ".dll" is the assembly name, e.g. "C:\app\PluginX.dll" gives
				// "PluginX".
				string file = System.IO.Path.GetFileNameWithoutExtension(f);
				// The assembly is loaded by name rather than by path, and a failure here is not
				// caught, so it ends the whole scan.
				System.Reflection.Assembly assembly = System.Reflection.Assembly.Load(file);
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (System.Reflection.ReflectionTypeLoadException e)
				{
					// Types that cannot be loaded, such as views whose UI library is missing,
					// are left out; the others are still searched.
					types = e.Types.Where(t => t != null).ToArray();
				}
				foreach (var type in types)
				{
					try
					{
						// Every type is tried through its parameterless constructor; types that
						// cannot be created this way, such as abstract types or types whose
						// constructor throws, fall into the empty catch and are skipped.
						// Constructors of every loadable type therefore run during each scan.
						var instance = Activator.CreateInstance(type);
						if (instance is T)
						{
							plugins.Add((T)instance);
						}
					}
					catch (Exception)
					{
					}
				}
			}
			return Sort(plugins.ToArray());
		}

		/// <summary>
		/// Collects each plugin's DisplayRank and reorders the plugins by the index order that
		/// ranks.Order() yields, through SubArray.
		/// </summary>
		static T[] Sort<T>(IList<T> plugins) where T : IActivity
		{
			var ranks = new float[plugins.Count];
			for (int i = 0; i < plugins.Count; i++)
			{
				ranks[i] = plugins[i].DisplayRank;
			}
			var order = ranks.Order();
			return plugins.SubArray(order);
		}

		/// <summary>
		/// Without the heading file, headings keep the order they had from the HashSet, which is
		/// not defined.
		/// </summary>
		static string[] SortHeading(string[] headings, string filename)
		{
			var file = FileUtils.GetConfigPath() + filename;
			if (!System.IO.File.Exists(file))
			{
				return headings;
			}
			var sr = new System.IO.StreamReader(file);
			string line;
			int i = 0;
			IDictionary<string, int> trueOrder = new Dictionary<string, int>();
			while ((line = sr.ReadLine()) != null)
			{
				// Lines are trimmed and the first occurrence sets the rank; the rank is the line
				// index, so blank and repeated lines still advance it.
				string key = line.Trim();
				if (!trueOrder.ContainsKey(key))
				{
					trueOrder.Add(key, i);
				}
				i++;
			}
			sr.Close();
			var ranks = new int[headings.Length];
			for (int j = 0; j < ranks.Length; j++)
			{
				// Headings must match a trimmed line exactly. With a file of "Filter" then
				// "Normalization", Filter gets 0 and Normalization 1, while an unlisted heading
				// gets int.MaxValue, so all unlisted headings share one rank.
				ranks[j] = trueOrder.ContainsKey(headings[j]) ? trueOrder[headings[j]] : int.MaxValue;
			}
			var order = ranks.Order();
			return headings.SubArray(order);
		}

		/// <summary>
		/// Matching is exact and case-sensitive; null headings never match. The result is an array
		/// in input order.
		/// </summary>
		public static IEnumerable<IActivity> GetActivitiesByHeading(string heading, IEnumerable<IActivityWithHeading> activities)
		{
			var list = new List<IActivityWithHeading>();
			foreach (var activity in activities)
			{
				string s = activity.Heading;
				if (s != null && s.Equals(heading))
				{
					list.Add(activity);
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// Takes exactly the null or empty headings that GetAllHeadings skips, so every activity
		/// lands either in a heading submenu or directly under the parent.
		/// </summary>
		public static IEnumerable<IActivity> GetActivitiesWithoutHeading(IEnumerable<IActivityWithHeading> activities)
		{
			var list = new List<IActivityWithHeading>();
			foreach (var activity in activities)
			{
				if (string.IsNullOrEmpty(activity.Heading))
				{
					list.Add(activity);
				}
			}
			return list.ToArray();
		}
	}

}
