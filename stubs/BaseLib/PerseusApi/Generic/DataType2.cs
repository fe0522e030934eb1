// Stand-in for the plug-in API of the host program: only the members this project calls.
namespace PerseusApi.Generic {
	public enum DataType2 {
		Matrix,
		Document,
		Image,
		Movie,
		Network,
		Sequence,
		Structure
	}
}
