// Stand-in for the build settings of the outside libraries: only the members this project calls.
namespace Utils {
	/// <summary>
	/// Which flavour of the program this build is. In a debug build, exceptions thrown by an
	/// activity are not caught by the workflow.
	/// </summary>
	public static class BuildType {
		public static bool debug = false;
		public static VersionType versionType = VersionType.Zuil;
	}
}
