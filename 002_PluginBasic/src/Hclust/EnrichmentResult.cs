/*
 * Collects enrichment test results for clusters as one table of rows held in nine parallel lists,
 * and exposes each row's fields by index. Each Add call appends one row per tested category for a
 * single cluster and category type. Sort then reorders the rows by their BhFdr values and drops
 * rows whose enrichment factor is not above 1. Call Sort after all Add calls, because indices read
 * before it no longer match afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using BaseLib.Util;

namespace PluginBasic.Hclust {
    public class EnrichmentResult {
        public int[] RowInds { get; private set; }
        /// <summary>
        /// Index i in each of these lists describes the same row, so every change must touch all
        /// nine lists in the same way.
        /// </summary>
        private IList<int> allClusterId = new List<int>();
        private IList<string> allCategoryType = new List<string>();
        private IList<string> allCategory = new List<string>();
        private IList<double> allPvals = new List<double>();
        private IList<double> allEnrichmentFactor = new List<double>();
        private IList<int> allTotalCount = new List<int>();
        private IList<int> allInClusterCount = new List<int>();
        private IList<int> allClusterSize = new List<int>();
        private IList<double> allBhFdr = new List<double>();

        public EnrichmentResult(int[] rowInds) {
            RowInds = rowInds;
        }

        /// <summary>
        /// All lists have equal length, so any one of them gives the row count.
        /// </summary>
        public int Count {
            get { return allCategoryType.Count; }
        }

        public void Sort() {
            // The returned row indices are ordered by allBhFdr.
            int[] inds = ArrayUtils.Order(allBhFdr);
            List<int> keepInds = new List<int>();
            foreach (int i in inds) {
                // Rows with a factor of exactly 1 or below, such as 0.8, are removed permanently.
                if (allEnrichmentFactor[i] > 1) {
                    keepInds.Add(i);
                }
            }
            inds = keepInds.ToArray();
            // Every list is rebuilt from the same index array, which keeps the rows aligned.
            allClusterId = allClusterId.SubArray(inds);
            allCategoryType = allCategoryType.SubArray(inds);
            allCategory = allCategory.SubArray(inds);
            allPvals = allPvals.SubArray(inds);
            allEnrichmentFactor = allEnrichmentFactor.SubArray(inds);
            allTotalCount = allTotalCount.SubArray(inds);
            allInClusterCount = allInClusterCount.SubArray(inds);
            allClusterSize = allClusterSize.SubArray(inds);
            allBhFdr = allBhFdr.SubArray(inds);
        }

        /// <summary>
        /// The loop runs to pvals.Length, so each other array must be at least that long. An empty
        /// pvals adds nothing.
        /// </summary>
        public void Add(int clusterId, string categoryType, string[] names, double[] pvals, double[] enrichmentFactor, int[] totalCount, int[] inClusterCount, int clusterSize, double[] bhFdr) {
            for (int i = 0; i < pvals.Length; i++) {
                allClusterId.Add(clusterId);
                allCategoryType.Add(categoryType);
                allCategory.Add(names[i]);
                allPvals.Add(pvals[i]);
                allEnrichmentFactor.Add(enrichmentFactor[i]);
                allTotalCount.Add(totalCount[i]);
                allInClusterCount.Add(inClusterCount[i]);
                allClusterSize.Add(clusterSize);
                allBhFdr.Add(bhFdr[i]);
            }
        }

        /// <summary>
        /// These getters use the current row order, which Sort changes.
        /// </summary>
        public int GetClusterIdAt(int i) {
            return allClusterId[i];
        }

        public string GetTypeAt(int i) {
            return allCategoryType[i];
        }

        public string GetNameAt(int i) {
            return allCategory[i];
        }

        public double GetPvalueAt(int i) {
            return allPvals[i];
        }

        public double GetEnrichmentFactorAt(int i) {
            return allEnrichmentFactor[i];
        }

        public int GetTotalCountAt(int i) {
            return allTotalCount[i];
        }

        public int GetInClusterCountAt(int i) {
            return allInClusterCount[i];
        }

        public int GetClusterSizeAt(int i) {
            return allClusterSize[i];
        }

        public double GetBhAt(int i) {
            return allBhFdr[i];
        }

        public string[] GetAllTypes() {
            return allCategoryType.ToArray().UniqueValues();
        }

        /// <summary>
        /// A name found under several clusters appears once per row, so the result can hold
        /// duplicates.
        /// </summary>
        public string[] GetAllValues(string type) {
            List<string> vals = new List<string>();
            for (int i = 0; i < Count; i++) {
                if (allCategoryType[i].Equals(type))
                    vals.Add(allCategory[i]);
            }
            vals.Sort();
            return vals.ToArray();
        }
    }
}
