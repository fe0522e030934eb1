/*
 * Counts records, and how many of them carry each of four annotation flags; each Add call counts
 * one record.
 */
namespace PerseusLib.Forms
{
	public class UniprotCounter
	{
		public int count, goccCount, gobpCount, gomfCount, keggCount;

		public void Add(bool hasGocc, bool hasGobp, bool hasGomf, bool hasKegg)
		{
			count++;
			if (hasGobp)
			{
				gobpCount++;
			}
			if (hasGocc)
			{
				goccCount++;
			}
			if (hasGomf)
			{
				gomfCount++;
			}
			if (hasKegg)
			{
				keggCount++;
			}
		}
	}
}
