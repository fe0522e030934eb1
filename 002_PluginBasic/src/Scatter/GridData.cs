/*
 * Pairs a two-dimensional grid of boolean cells with a count; only Count can change after
 * construction.
 */
namespace PluginBasic.Scatter
{
    internal class GridData
    {
        internal int Count { get; set; }

        internal bool[,] Data { get; private set; }

        internal GridData(int count, bool[,] data)
        {
            this.Count = count;
            this.Data = data;
        }
    }
}
