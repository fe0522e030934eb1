// Stand-in for the plug-in API of the host program: only the members this project calls.
using System.Drawing;

namespace PerseusApi.Generic {
	public interface IActivity {
		string Name { get; }
		string Description { get; }
		bool IsActive { get; }
		bool HasButton { get; }
		float DisplayRank { get; }
		Bitmap DisplayImage { get; }
		string Url { get; }
	}
}
