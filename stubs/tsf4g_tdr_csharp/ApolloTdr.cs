// The Apollo SDK's copy of the TDR runtime (namespace ApolloTdr, vendor library, not shipped), as
// src/apollo_talker and src/apollo_http_object name it: the same types as this replacement.
namespace ApolloTdr
{
	public interface IPackable : tsf4g_tdr_csharp.IPackable
	{
	}

	public interface IUnpackable : tsf4g_tdr_csharp.IUnpackable
	{
	}

	public class TdrError : tsf4g_tdr_csharp.TdrError
	{
	}

	public class TdrWriteBuf : tsf4g_tdr_csharp.TdrWriteBuf
	{
		public TdrWriteBuf(ref byte[] buf, int size) : base(ref buf, size)
		{
		}
	}

	public class TdrReadBuf : tsf4g_tdr_csharp.TdrReadBuf
	{
		public TdrReadBuf(ref byte[] buf, int size) : base(ref buf, size)
		{
		}
	}

	public class TdrVisualBuf : tsf4g_tdr_csharp.TdrVisualBuf
	{
	}
}
