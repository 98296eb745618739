/*
 * Encodes and decodes one type-length-value unit: a signed 16-bit type, a 16-bit length and a
 * value whose layout the type picks through USOTLVValue. pack writes the type and the current
 * nLen, lets the value write itself, then overwrites the length slot with the number of bytes the
 * value actually used. unpack reads the header and checks the declared length against the bytes
 * left. It then decodes the value and moves the read position to the end of the declared length,
 * so value bytes left unread are skipped. load reads the same header without byte-order conversion
 * and ignores the length. visualize prints the header, then the value one level deeper.
 */
namespace ZalnoMex {

public class TSOTLVUNIT : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	
	public short	nType;
	/// <summary>
	/// pack neither reads this field for the length on the wire nor updates it; unpack and load
	/// store the raw signed header value here.
	/// </summary>
	public short	nLen;	//协议包里stValue长度
	public USOTLVValue	stValue;

	/// <summary>
	/// stValue is created here so every method below can call into it directly.
	/// </summary>
	public TSOTLVUNIT() {
		stValue = new USOTLVValue();
	}

    public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array or a size larger than it.
	/// buffer and usedSize are assigned only when packing succeeds, so on error usedSize keeps the
	/// caller's value.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0, or one above CURRVERSION, is treated as CURRVERSION.
		if ((0 == cutVer) || (CURRVERSION < cutVer)) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Remember where this unit starts, so the length slot two bytes after the type can be
		// found again once the value is written.
		int SelectorBufUsedSize = destBuf.getUsedSize();
		iRet = destBuf.writeInt16(nType);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The current nLen is written here only to reserve the two length bytes; they are
		// overwritten below.
		iRet = destBuf.writeInt16(nLen);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		long Selector = nType;
		int SelectorLenRefPos = SelectorBufUsedSize + 2;
		int SelectorRefStartUsedSize = destBuf.getUsedSize();

		// The type is the selector. For example, type 2 writes a 4-byte int, while a type with no
		// matching member writes nothing and gives a length of 0.
		iRet = stValue.pack(Selector, ref destBuf, cutVer);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		int TLVParameType_len = destBuf.getUsedSize() - SelectorRefStartUsedSize;

		// Back-patch the real length. If the unit starts at offset 10, the type fills 10-11, the
		// length slot is 12-13 and the value starts at 14. A 4-byte value leaves the used size at
		// 18, so 18 - 14 = 4 is written at offset 12.
		iRet = destBuf.writeUInt16((ushort)(TLVParameType_len), SelectorLenRefPos);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}

	/// <summary>
	/// A fixed constant, returned as is rather than computed from nType or stValue.
	/// </summary>
	public uint getMaxNetSize() { return 54; }

	/// <summary>
	/// Unlike pack, usedSize is set even when unpacking fails, reporting how far reading got.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
    
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if ((0 == cutVer) || (CURRVERSION < cutVer)) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		int HeadUsedSize = srcBuf.getUsedSize();
		iRet = srcBuf.readInt16(ref nType);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt16(ref nLen);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		long Selector = nType;

		ushort i_stValue_len = 0;
		// The same two length bytes are read again as unsigned, at the unit's start + 2. A length
		// above 32767 reads negative into nLen but still gives the right byte count here.
		iRet = srcBuf.readUInt16(ref i_stValue_len, HeadUsedSize + 2);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// UsedLenLimitThreshold is the read position where this value must end. The unit is
		// rejected before decoding if fewer bytes are left than declared.
		int UsedLenRefStart = srcBuf.getUsedSize();
		int UsedLenLimitThreshold = UsedLenRefStart + i_stValue_len;
		if (i_stValue_len > srcBuf.getLeftSize()) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}

		int RealFieldUsedLen = 0;
		iRet = stValue.unpack(Selector, ref srcBuf, cutVer);
		RealFieldUsedLen = srcBuf.getUsedSize() - UsedLenRefStart;
		// A short-read error from the value is forgiven when exactly the declared number of bytes
		// was consumed, so a value ending right at its declared length counts as complete.
		if ((tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ == iRet) && RealFieldUsedLen == i_stValue_len) {
			iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			}
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Skip whatever the value left unread up to its declared end. For an unknown type with
		// length 6 the value reads nothing, so the position moves forward 6 and the next unit
		// starts in the right place.
		int i_stValue_NeedCut = UsedLenLimitThreshold - srcBuf.getUsedSize();
		srcBuf.MoveForward(i_stValue_NeedCut);

		return iRet;
	}

	//load 没有字节序列化
	public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
		if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
		//禁用字节序转换
		srcBuf.disableEndian();
		
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if ((0 == cutVer) || (CURRVERSION < cutVer)) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		int HeadUsedSize = srcBuf.getUsedSize();
		iRet = srcBuf.readInt16(ref nType);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt16(ref nLen);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// Unlike unpack, load makes no use of the length. It neither checks it against the buffer
		// nor skips unread value bytes, so the next read starts wherever stValue.load stopped.
		long Selector = nType;

		iRet = stValue.load(Selector, ref srcBuf, cutVer);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}
    
	/// <summary>
	/// buffer receives the text built so far even when visualizing fails part way.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator) {
		tsf4g_tdr_csharp.TdrVisualBuf dest = new tsf4g_tdr_csharp.TdrVisualBuf();
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.visualize(ref dest, indent, separator);
		buffer = dest.getVisualBuf();
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator) {
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nType]", "{0:d}", nType);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}
		
		iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nLen]", "{0:d}", nLen);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[stValue]", true);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}
		long Selector = nType;
		// A negative indent is passed down unchanged; otherwise the value is printed one level
		// deeper than its header.
		if (0 > indent)		{
			iRet = stValue.visualize(Selector, ref destBuf, indent, separator);
		} else {
			iRet = stValue.visualize(Selector, ref destBuf, indent + 1, separator);
		}
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}
		return iRet;
	}

		/// <summary>
		/// The overload called below returns TDR_ERR_HAVE_NOT_SET_SIZEINFO for any input, so
		/// sizeInfo is never written.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo) {
		if ((0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.getSizeInfo(srcBuf, ref sizeInfo);
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo) {
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }
}

}
