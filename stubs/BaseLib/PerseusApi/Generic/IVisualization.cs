// Stand-in for the plug-in API of the host program: only the members this project calls.
namespace PerseusApi.Generic {
	public interface IVisualization : IActivity { }
}
