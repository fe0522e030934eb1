using System;
using BaseLib.Param;

namespace PerseusLib.Wpf
{
    /// <summary>
    /// The properties of the activity selected in the workflow: its kind, name and run time, and
    /// the value of each of its parameters.
    /// </summary>
    public class ActivityPropertiesControl : PropertiesControl
    {
        public void Init(Parameters parameters, string typeName, string name, TimeSpan timeSpan)
        {
            Clear();
            AddRow("Type", typeName);
            AddRow("Name", name);
            AddRow("Time", timeSpan.ToString());
            if (parameters == null)
            {
                return;
            }
            for (int i = 0; i < parameters.Count; i++)
            {
                AddRow(parameters[i].Name, parameters[i].StringValue);
            }
        }
    }
}
