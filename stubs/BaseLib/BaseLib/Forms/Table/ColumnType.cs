// Stand-in for the table model of the outside libraries: only the members this project calls.
namespace BaseLib.Forms.Table {
	/// <summary>
	/// What a column holds. Several names stand for the same kind, as different parts of the
	/// program name them: numbers (Double, Numeric, Number, Expression, Enrichment), whole numbers
	/// (Integer, Int32), text (String, Text) and categories (Category, Categorical, CategoryMulti).
	/// </summary>
	public enum ColumnType {
		Double,
		Numeric,
		Number,
		Expression,
		Enrichment,
		Integer,
		Int32,
		String,
		Text,
		Category,
		CategoryMulti,
		Categorical,
		MultiNumeric,
		Color
	}
}
