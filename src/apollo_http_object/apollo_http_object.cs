/*
 * Command codes for HTTP request and response (0x101, 0x102), plus the serialization contract for
 * packable objects.
 */
using System;
using ApolloTdr;


namespace apollo_http_object
{
	public enum AC_CMD
	{
    		AC_CMD_HTTP_REQ = 257,
    		AC_CMD_HTTP_RSP = 258,

	}


	/// <summary>
	/// Extends ApolloTdr's pack and unpack interfaces with construct, TLV packing and text
	/// visualization.
	/// </summary>
	public interface tsf4g_csharp_interface : ApolloTdr.IPackable, ApolloTdr.IUnpackable
	{
		TdrError.ErrorType construct();
		TdrError.ErrorType packTLV(ref TdrWriteBuf destBuf, bool useVarInt);
		TdrError.ErrorType unpackTLV(ref TdrReadBuf srcBuf, Int32 length, bool useVarInt);
		TdrError.ErrorType visualize(ref string buffer, int indent, char separator);
		TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator);
	}

}
