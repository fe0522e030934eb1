/*
 * Holds identifier sets and a gene's chromosome span; GeneInfo's Add widens the span to cover each
 * further interval.
 */
namespace PerseusLib.Forms
{
	using System.Collections.Generic;

	public class EnsgInfo
	{
		/// <summary>
		/// HashSets drop repeated identifiers, so adding the same value twice keeps one copy.
		/// </summary>
		internal HashSet<string> enst = new HashSet<string>();
		internal HashSet<string> ensp = new HashSet<string>();
		internal HashSet<string> geneName = new HashSet<string>();
		internal HashSet<string> uniprot = new HashSet<string>();
	}

	internal class GeneInfo
	{
		internal int min, max;
		internal bool positive;
		internal string chromosome;

		internal GeneInfo(int start, int stop, bool positive, string chromosome)
		{
			this.positive = positive;
			this.chromosome = chromosome;
			this.min = start;
			this.max = stop;
		}

		/// <summary>
		/// For example, min 100 and max 200 followed by Add(50, 150) give min 50 and max 200.
		/// </summary>
		public void Add(int start, int stop)
		{
			min = System.Math.Min(min, start);
			max = System.Math.Max(max, stop);
		}
	}
}
