/*
 * Fixes a line and a fill color for each data type and maps a type to its fill color.
 */
namespace PerseusLib
{
	using System.Drawing;
	using PerseusApi.Generic;

	using Workflow;

	static class PerseusConstants
	{
		internal static readonly Color matrixLineColor = Color.CornflowerBlue;
		internal static readonly Color matrixFillColor = Color.LightCyan;
		internal static readonly Color documentLineColor = Color.Orange;
		internal static readonly Color documentFillColor = Color.Moccasin;
		internal static readonly Color structureLineColor = Color.Khaki;
		internal static readonly Color structureFillColor = Color.Ivory;
		internal static readonly Color networkLineColor = Color.LawnGreen;
		/// <summary>
		/// Alpha 255 makes this pale green fully opaque.
		/// </summary>
		internal static readonly Color networkFillColor = Color.FromArgb(255, 220, 255, 220);
		internal static readonly Color imageLineColor = Color.HotPink;
		internal static readonly Color imageFillColor = Color.LavenderBlush;
		internal static readonly Color sequenceLineColor = Color.LightGray;
		internal static readonly Color sequenceFillColor = Color.Snow;
		/// <summary>
		/// Movie shares both of its colors with Sequence, so the two types look the same.
		/// </summary>
		internal static readonly Color movieLineColor = Color.LightGray;
		internal static readonly Color movieFillColor = Color.Snow;

		/// <summary>
		/// Only fill colors are looked up here; the line colors are read directly as fields.
		/// </summary>
		internal static Color GetFillColor(DataType2 type)
		{
			switch (type)
			{
				case DataType2.Document:
					return documentFillColor;
				case DataType2.Image:
					return imageFillColor;
				case DataType2.Matrix:
					return matrixFillColor;
				case DataType2.Movie:
					return movieFillColor;
				case DataType2.Network:
					return networkFillColor;
				case DataType2.Sequence:
					return sequenceFillColor;
				case DataType2.Structure:
					return structureFillColor;
			}
			// Reached by any DataType2 value without a case above, which then throws instead of
			// getting a default color.
			throw new System.Exception("Never get here.");
		}
	}

}
