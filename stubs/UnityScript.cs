// Replacement for UnityScript.Lang's Extensions.get_length, and the (here empty) Boo.Lang namespace
// that the converted scripts import.
namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(System.Array array) => array.Length;
	}
}

namespace Boo.Lang { }
