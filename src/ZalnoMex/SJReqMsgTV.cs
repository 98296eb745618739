using System;
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
/// <summary>
/// Request envelope: a type code, an error code, then the payload chosen by the type code.
/// </summary>
public class SJReqMsgTV : tsf4g_csharp_interface, IPackable, IUnpackable
{
	/// <summary>
	/// stValue is created once here. Callers may rely on it being non-null unless they replace it.
	/// </summary>
	public SJReqMsgTV()
	{
		stValue = new USJReqMsgTVValue();
	}

	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		// Resets the header to type 0, so only the default payload is constructed. Payloads
		// already cached for other types are left as they were.
		iType = 0;
		iEno = 0;
		long selectorValue;

		selectorValue = iType;
		ret = stValue.construct( selectorValue);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}


	///
	///<summary> 从宿主机结构打包到目标数组 </summary>
	///<param name="buffer"> 目标数组 </param>
	///<param name="size"> 数组大小 </param>
	///<param name="usedSize"> 打包占用的字节数 </param>
	///<param name="cutVer"> 打包时使用的目标版本号,0代表使用当前版本号,大于当前版本号匹配打包成当前版本号结构 </param>
	///<return> == TdrError.ErrorType.TDR_NO_ERROR 成功 </return>
	///<return> != TdrError.ErrorType.TDR_NO_ERROR 失败 </return>
	///
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) 
	{
		// Unlike the union's overloads, this one also rejects a null buffer.
		if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
	
		return ret;	
	}

	///
	///<summary> 从宿主机结构打包到目标缓冲区 </summary>
	///<param name="destBuf"> 目标缓冲区 </param>
	///<param name="cutVer"> 打包时使用的目标版本号,0代表使用当前版本号,大于当前的版本号匹配打包成当前版本号结构 </param>
	///<return> == TdrError.ErrorType.TDR_NO_ERROR 成功 </return>
	///<return> != TdrError.ErrorType.TDR_NO_ERROR 失败 </return>
	///
	public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, UInt32 cutVer)
	{	
		// Wire layout: iType as Int32, iEno as Int32, then the payload for iType. For example,
		// type 33 with error 0 writes 8 header bytes followed by the TCMD_REQUEST_GIVE_CARDS
		// bytes. An unknown type writes only the 8 header bytes.
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		//目标主版本号等于当前主版本号时，取出的次版本号才可信
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// 打包本结构体信息
		ret = destBuf.writeInt32(iType);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = destBuf.writeInt32(iEno);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		// 打包结构体成员信息
		long selectorValue;
		// iType must already be set to match the payload being sent. The unpacking side reads
		// iType first and uses it to decide how to read the remaining bytes.
		selectorValue = iType;
		ret = stValue.pack(selectorValue, ref destBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
	
		return ret;
	}

	/// <summary>
	/// A fixed constant that does not depend on iType or on the payload's contents.
	/// </summary>
	public UInt32 getMaxNetSize() 
	{
		return 166958;
	}
	///
	///<summary> 从目标数组解包 </summary>
	///<param name="buffer"> 源数组 </param>
	///<param name="size"> 数组大小 </param>
	///<param name="usedSize"> 解包占用的字节数 </param>
	///<param name="cutVer"> 解包时使用的目标版本号,0代表使用当前版本号,大于当前的版本号匹配解包成当前版本号结构 </param>
	///<return> == TdrError.ErrorType.TDR_NO_ERROR 成功 </return>
	///<return> != TdrError.ErrorType.TDR_NO_ERROR 失败 </return>
	///
	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf,cutVer);
		// Set even on failure, so it covers any header bytes already read.
		usedSize = srcBuf.getUsedSize();

		return ret;
	}

	///
	///<summary> 从输入缓冲区解包 </summary>
	///<param name="srcBuf"> 输入缓冲区 </param>
	///<param name="cutVer"> 解包时使用的目标版本号,0代表使用当前版本号,大于当前的版本号匹配解包成当前版本号结构 </param>
	///<return> == TdrError.ErrorType.TDR_NO_ERROR 成功 </return>
	///<return> != TdrError.ErrorType.TDR_NO_ERROR 失败 </return>
	///
	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		//目标主版本号等于当前主版本号时，取出的次版本号才可信
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// 解析本结构体信息
		ret = srcBuf.readInt32(ref iType);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = srcBuf.readInt32(ref iEno);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		// 解析结构体成员信息
		long selectorValue;
		// The widening cast keeps the sign. A negative or unknown iType selects no payload, and
		// the unpack still succeeds after reading only the header.
		selectorValue = iType;
		ret = stValue.unpack(selectorValue, ref srcBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
	
		return ret;
	}
	///
	///<summary> 从目标数组解包 </summary>
	///<param name="buffer"> 源数组 </param>
	///<param name="size"> 数组大小 </param>
	///<param name="usedSize"> 解包占用的字节数 </param>
	///<param name="cutVer"> 解包时使用的目标版本号,0代表使用当前版本号,大于当前的版本号匹配解包成当前版本号结构 </param>
	///<return> == TdrError.ErrorType.TDR_NO_ERROR 成功 </return>
	///<return> != TdrError.ErrorType.TDR_NO_ERROR 失败 </return>
	///
	public TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = load(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	///
	///<summary> 从输入缓冲区解包，加载宿主机上的数据格式 </summary>
	///<param name="srcBuf"> 输入缓冲区 </param>
	///<param name="cutVer"> 解包时使用的目标版本号，0代表使用当前版本号,大于当前的版本号匹配解包成当前版本号结构 </param>
	///<return> == TdrError.ErrorType.TDR_NO_ERROR 成功 </return>
	///<return> != TdrError.ErrorType.TDR_NO_ERROR 失败 </return>
	///
	public TdrError.ErrorType load( ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		// The union's load switches the buffer to host byte order again, so both header and
		// payload are read that way.
		srcBuf.disableEndian();

		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		//目标主版本号等于当前主版本号时，取出的次版本号才可信
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// 解析本结构体信息
		ret = srcBuf.readInt32(ref iType);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		ret = srcBuf.readInt32(ref iEno);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
		// 解析结构体成员信息
		long selectorValue;
		selectorValue = iType;
		ret = stValue.load(selectorValue, ref srcBuf, cutVer);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}
	
		return ret;
	}

	///
	///<summary> 打印访问器 </summary>
	///<param name="buffer"> 打印字符串 </param>
	///<param name="indent"> 打印缩进 </param>
	///<param name="separator"> 字段分隔符 </param>
	///<return> 错误码 </return>
	///
	public TdrError.ErrorType visualize( ref String buffer, int indent, char separator) 
	{
		TdrVisualBuf destBuf = new TdrVisualBuf();
		TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
		buffer = destBuf.getVisualBuf();
		return ret;
	}

	///
	///<summary> 打印访问器 </summary>
	///<param name="destBuf"> 打印缓冲区 </param>
	///<param name="indent"> 打印缩进 </param>
	///<param name="separator"> 字段分隔符 </param>
	///<return> 错误码 </return>
	///
	public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		/***************************/
		/*  打印本结构体信息       */
		/***************************/
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iType]", "{0:d}", iType);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iEno]", "{0:d}", iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		// 打印结构体成员信息
		ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stValue]", true);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		long selectorValue;
		selectorValue = iType;
		// A negative indent is passed through unchanged to the payload. Otherwise the payload is
		// nested one level deeper; for example, indent 2 prints the payload at 3.
		if (0 > indent)
		{
			ret = stValue.visualize(selectorValue, ref destBuf,indent, separator);
		}
		else
		{
			ret = stValue.visualize(selectorValue, ref destBuf,indent+1, separator);
		}
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		return ret;
	}

	///
	///<summary> 获取net打包或unpack查询sizeinfo </summary>
	///<param name="buffer"> 数据 </param>
	///<param name="size"> 数据大小 </param>
	///<param name="sizeInfo"> sizeinfo </param>
	///<return> 错误码 TdrError.ErrorType.TDR_NO_ERROR : 成功 </return>
	///
	public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref UInt32 sizeInfo)
	{
		// An invalid buffer reports TDR_ERR_INVALID_BUFFER_PARAMETER. Any other input reaches the
		// overload below.
		if(0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf  srcBuf= new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = getSizeInfo(srcBuf,ref sizeInfo);
		return ret;
	}

	///
	///<summary> 获取net打包或unpack查询sizeinfo </summary>
	///<param name="srcBuf"> 数据 </param>
	///<param name="sizeInfo"> sizeinfo </param>
	///<return> 错误码 TdrError.ErrorType.TDR_NO_ERROR : 成功 </return>
	///
	public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)
	{
		// Always fails, and sizeInfo is never written. Callers must not read it after this call.
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
	}

	/// <summary>
	/// Selects the payload in stValue and is packed first. Change it before packing, not after, or
	/// the payload written will not match the code sent.
	/// </summary>
	public Int32 iType; // 协议子命令类型
	public Int32 iEno; // 异常信息,错误码
	public USJReqMsgTVValue stValue;
};
}
