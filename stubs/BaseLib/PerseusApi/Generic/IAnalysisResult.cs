// Stand-in for the plug-in API of the host program: only the members this project calls.
using System;
using System.Windows;

namespace PerseusApi.Generic {
	/// <summary>
	/// Results are stored in saved sessions, so every implementation must be serializable.
	/// </summary>
	public interface IAnalysisResult {
		string Heading { get; }
		UIElement CreateUiElement(Action<string> updateStatus, Action<IData> newData);
	}
}
