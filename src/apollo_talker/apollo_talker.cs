/*
 * Flag values for talker messages (domain, direction, format, command type and data kind), plus a
 * packing contract without visualization.
 */
using System;
using ApolloTdr;

namespace apollo_talker
{
	public enum DOMAIN
	{
		DOMAIN_APP = 1, // 业务域
		DOMAIN_TSS = 255, // 伴生域

	}
	public enum DATA_FLOW
	{
		/// <summary>
		/// DATA_FLOW (0, 8), DATA_FMT (0, 16) and CMD_FMT (0–2) occupy non-overlapping bits, so one
		/// value from each fits in a single integer.
		/// </summary>
		DATA_FLOW_UP = 0, // 上行数据，从业务回调到手机串口伴生端
		DATA_FLOW_DOWN = 8, // 下行数据，从手机串口伴生端回调到业务

	}
	public enum DATA_FMT
	{
		DATA_FMT_MSG = 0, // message类型的数据
		DATA_FMT_BIN = 16, // 二进制类型的数据

	}
	public enum CMD_FMT
	{
		CMD_FMT_NIL = 0, // 空的cmd类型
		CMD_FMT_STR = 1, // 字符串类型的cmd，用在FormatType::MSG中
		CMD_FMT_INT = 2, // 整数类型的cmd，用在FormatType::BIN中

	}
	public enum DATA_TYPE
	{
		DATA_TYPE_NOTICE = 0, // 公告型数据
		DATA_TYPE_REQUEST = 1, // 请求型数据
		DATA_TYPE_RESPONSE = 2, // 应答型数据

	}

	/// <summary>
	/// Distinct from the same-named interface in apollo_http_object, which also declares visualize.
	/// The namespaces keep the two apart.
	/// </summary>
	public interface tsf4g_csharp_interface : ApolloTdr.IPackable, ApolloTdr.IUnpackable
	{
		TdrError.ErrorType construct();
		TdrError.ErrorType packTLV(ref TdrWriteBuf destBuf, bool useVarInt);
		TdrError.ErrorType unpackTLV(ref TdrReadBuf srcBuf, Int32 length, bool useVarInt);
	}
}
