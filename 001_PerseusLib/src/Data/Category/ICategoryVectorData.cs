namespace PerseusLib.Data.Category {
	/// <summary>
	/// One category annotation: for each row the categories it belongs to.
	/// </summary>
	public interface ICategoryVectorData {
		string[] this[int i] { get; }
		string[][] CategoryData { get; }
		string[][] GetSubData(int[] indices);
		string[] Values { get; }
	}
}
