// Stand-in for the build settings of the outside libraries: only the members this project calls.
namespace Utils {
	public enum VersionType {
		Zuil,
		consumer,
		PubUnstable
	}
}
