using System;
using System.Linq;
using BaseLib.Param;

namespace PerseusLib.Wpf
{
    /// <summary>
    /// The columns of a pasted table and the kind each one is loaded as, chosen in a
    /// PerseusPasteMatrixControl. Value is the control's Value: the column names followed by the
    /// index lists of the five kinds, each joined with ';'.
    /// </summary>
    [Serializable]
    public class PerseusPasteMatrixParam : Parameter
    {
        private readonly string text;

        public PerseusPasteMatrixParam(string name, string text) : base(name)
        {
            this.text = text;
        }

        public string[] Value { get; set; }

        public int[] ExpressionColumnIndices => GetIndices(1);
        public int[] NumericalColumnIndices => GetIndices(2);
        public int[] CategoryColumnIndices => GetIndices(3);
        public int[] TextColumnIndices => GetIndices(4);
        public int[] MultiNumericalColumnIndices => GetIndices(5);

        public override string StringValue => Value == null ? "" : Value[0];

        private int[] GetIndices(int kind)
        {
            if (Value == null || Value[kind].Length == 0)
            {
                return new int[0];
            }
            return Value[kind].Split(';').Select(int.Parse).ToArray();
        }

        public override object CreateControl()
        {
            var pasteControl = new PerseusPasteMatrixControl(new string[0], text);
            if (Value != null)
            {
                pasteControl.Value = Value;
            }
            control = pasteControl;
            return control;
        }

        public override void SetValueFromControl()
        {
            Value = ((PerseusPasteMatrixControl)control).Value;
        }
    }
}
