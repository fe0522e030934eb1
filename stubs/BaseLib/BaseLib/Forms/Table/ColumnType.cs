// Stand-in for the table model of the outside libraries: only the members this project calls.
namespace BaseLib.Forms.Table {
	public enum ColumnType {
		Double,
		Numeric,
		Integer,
		String,
		Text,
		Category,
		CategoryMulti,
		Categorical,
		MultiNumeric
	}
}
