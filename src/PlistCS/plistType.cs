/*
 * Names the three plist format choices: Auto, Binary and Xml.
 */
namespace PlistCS {
	public enum plistType {
		Auto,

		Binary,

		Xml
	}
}
