// Stand-in for the UnityScript runtime helpers that the scripts call (Boo.Lang.Runtime and
// UnityScript.Lang); declaring them also gives the namespaces Boo.Lang and UnityScript.
namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		public static string op_Addition(object a, object b) => string.Concat(a, b);
	}
}

namespace UnityScript.Lang {
	public static class UnityBuiltins {
		public static int parseInt(float value) => (int)value;
		public static float parseFloat(float value) => value;
	}
}
