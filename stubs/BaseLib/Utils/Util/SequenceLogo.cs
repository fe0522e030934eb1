// Stand-in for the sequence helpers of the outside libraries: only the members this project calls.
namespace Utils.Util {
	public static class SequenceLogo {
		/// <summary>
		/// The one-letter codes of the 20 amino acids, in alphabetical order: the rows of a logo's
		/// frequency table.
		/// </summary>
		public static readonly string aas = "ACDEFGHIKLMNPQRSTVWY";
	}
}
