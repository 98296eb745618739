// Replacement for the TDR runtime's error codes (vendor library, not shipped with the scripts).
// Only the codes the generated messages name, plus SHORT_BUF_FOR_WRITE for a full write buffer.
namespace tsf4g_tdr_csharp
{
	public class TdrError
	{
		public enum ErrorType
		{
			TDR_NO_ERROR = 0,
			TDR_ERR_SHORT_BUF_FOR_WRITE,
			TDR_ERR_SHORT_BUF_FOR_READ,
			TDR_ERR_STR_LEN_TOO_BIG,
			TDR_ERR_STR_LEN_TOO_SMALL,
			TDR_ERR_STR_LEN_CONFLICT,
			TDR_ERR_MINUS_REFER_VALUE,
			TDR_ERR_REFER_SURPASS_COUNT,
			TDR_ERR_CUTVER_TOO_SMALL,
			TDR_ERR_VAR_ARRAY_CONFLICT,
			TDR_ERR_HAVE_NOT_SET_SIZEINFO,
			TDR_ERR_INVALID_BUFFER_PARAMETER,
		}
	}
}
