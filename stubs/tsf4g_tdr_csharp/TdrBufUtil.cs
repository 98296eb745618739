// Replacement for the TDR runtime's print helpers used by visualize() (vendor library, not shipped).
// Each entry is printed as "<indent>[name]: value" followed by the separator.
namespace tsf4g_tdr_csharp
{
	public static class TdrBufUtil
	{
		private static TdrError.ErrorType printIndent(ref TdrVisualBuf buf, int indent)
		{
			return buf.sprintf("{0}", new string(' ', indent > 0 ? indent * 4 : 0));
		}

		public static TdrError.ErrorType printVariable(ref TdrVisualBuf buf, int indent, char separator, string name, bool withSeparator)
		{
			printIndent(ref buf, indent);
			return withSeparator ? buf.sprintf("{0}{1}", name, separator) : buf.sprintf("{0}: ", name);
		}

		public static TdrError.ErrorType printVariable(ref TdrVisualBuf buf, int indent, char separator, string name, int index, bool withSeparator)
		{
			printIndent(ref buf, indent);
			return withSeparator ? buf.sprintf("{0}[{1}]{2}", name, index, separator) : buf.sprintf("{0}[{1}]: ", name, index);
		}

		public static TdrError.ErrorType printVariable(ref TdrVisualBuf buf, int indent, char separator, string name, string format, params object[] args)
		{
			printIndent(ref buf, indent);
			buf.sprintf("{0}: ", name);
			buf.sprintf(format, args);
			return buf.sprintf("{0}", separator);
		}

		public static TdrError.ErrorType printArray(ref TdrVisualBuf buf, int indent, char separator, string name, long count)
		{
			printIndent(ref buf, indent);
			return buf.sprintf("{0}[{1}]: ", name, count);
		}

		public static TdrError.ErrorType printString(ref TdrVisualBuf buf, int indent, char separator, string name, byte[] str)
		{
			printIndent(ref buf, indent);
			int len = TdrTypeUtil.cstrlen(str);
			return buf.sprintf("{0}: {1}{2}", name, System.Text.Encoding.UTF8.GetString(str, 0, len), separator);
		}
	}
}
