// Replacement for the TDR runtime's type helpers (vendor library, not shipped with the scripts).
namespace tsf4g_tdr_csharp
{
	public static class TdrTypeUtil
	{
		/// <summary>Length of a NUL-terminated string: the index of the first 0, or the array length.</summary>
		public static int cstrlen(byte[] str)
		{
			int i = 0;
			while (i < str.Length && str[i] != 0) i++;
			return i;
		}
	}
}
