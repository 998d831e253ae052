/*
 * Lists tree kinds, with ABSOLUTE fixed at zero and the rest counting up from one.
 */
namespace UnityEditor.XCodeEditor
{
	public enum TreeEnum
	{
		ABSOLUTE = 0,
		GROUP,
		BUILT_PRODUCTS_DIR,
		DEVELOPER_DIR,
		SDKROOT,
		SOURCE_ROOT
	}

}
