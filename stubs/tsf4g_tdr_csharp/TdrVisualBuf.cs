// Replacement for the TDR runtime's text buffer used by visualize() (vendor library, not shipped).
using System.Text;

namespace tsf4g_tdr_csharp
{
	public class TdrVisualBuf
	{
		private StringBuilder text = new StringBuilder();

		public TdrVisualBuf()
		{
		}

		public TdrError.ErrorType sprintf(string format, params object[] args)
		{
			text.AppendFormat(format, args);
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public string getVisualBuf() { return text.ToString(); }
	}
}
