using tsf4g_tdr_csharp;

/// <summary>
/// What every generated message, record and union member offers: reset, pack and unpack in net
/// byte order, load in host order, and a text dump.
/// </summary>
public interface tsf4g_csharp_interface : IPackable, IUnpackable
{
	TdrError.ErrorType construct();
	TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer);
	TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer);
	TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer);
	TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator);
}
