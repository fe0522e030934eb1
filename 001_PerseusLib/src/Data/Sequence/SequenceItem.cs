using System;

namespace PerseusLib.Data.Sequence {
    /// <summary>
    /// One sequence of a SequenceData.
    /// </summary>
    [Serializable]
    public class SequenceItem { }
}
