/*
 * Serializes a fixed-layout record through the tsf4g TDR buffer types: a result code, a 4-entry
 * count array, three parallel 80-entry item arrays, a 4-entry array, and up to 16 nested
 * TSOTLVUNIT entries. Each public operation comes in two forms. The byte-array form checks the
 * buffer and wraps it in a TdrWriteBuf, TdrReadBuf or TdrVisualBuf. It then calls the buffer-based
 * form, which walks the fields in one fixed order and stops at the first error code. pack and
 * unpack handle only the first nTLVNum nested units, while load always reads all 16. No state is
 * shared outside the instance's own public fields.
 */
namespace ZalnoMex
{
	using tsf4g_tdr_csharp;
	
	/// <summary>
	/// The fixed arrays carry no length prefix on the wire, so a reader can only decode this record
	/// if pack, unpack, load and visualize keep exactly the same field order and array lengths.
	/// </summary>
	public class TCMD_NOTIFY_ITEMINFO : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// The arrays are sized to the exact counts the loops below index, so code that replaces
		/// one with a shorter array makes those loops throw. All 16 TLV slots are filled because
		/// construct and load call methods on every slot.
		/// </summary>
		public  TCMD_NOTIFY_ITEMINFO()
		{
			nID = new int[20]; 
			szByStyle = new byte[20]; 
			nPrice = new int[20]; 
			nPriceOld = new int[20]; 
			nExpire = new int[20]; 
			astTLVInfo = new TSOTLVUNIT[16]; 
			for (int i = 0; i < 16; i++) {
				astTLVInfo[i] = new TSOTLVUNIT();
			}
		}
		
		/// <summary>
		/// Any cutVer of 0 or above CURRVERSION is clamped to CURRVERSION. With both constants at
		/// 1, every call runs at version 1 and the too-small error is never returned; for example,
		/// cutVer 9 becomes 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Resets only iNCount and nTLVNum to zero and calls construct on each of the 16 TLV slots,
		/// returning that call's error if one fails. The five item arrays keep their current
		/// contents.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
			iNCount = 0;
			
		
			nTLVNum = 0;
			for (int i = 0; i < 16; i++) 
			{
				iRet = astTLVInfo[i].construct();
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		
			return iRet;
		}
		
		/// <summary>
		/// buffer and usedSize are assigned only when packing succeeds; on any error they keep the
		/// values the caller passed. size may not exceed the array's length.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
			{
			    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
		
			return iRet;
		
		 }
		
		/// <summary>
		/// At the write widths used, the fixed part is 4 + 20*4 + 20 + 3*20*4 + 2 = 346 bytes, and
		/// nTLVNum packed units follow it.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
		    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		    if (cutVer == 0 || CURRVERSION < cutVer) 
			{
				cutVer = CURRVERSION;
			}
		    if (BASEVERSION > cutVer) 
		    {
		        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }
		    
		   
			iRet = destBuf.writeInt32(iNCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
		
			for (int i = 0; i < 20; i++) 
			{
				iRet = destBuf.writeInt32(nID[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		
			for (int i = 0; i < 20; i++) 
			{
				iRet = destBuf.writeUInt8(szByStyle[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		
			for (int i = 0; i < 20; i++) 
			{
				iRet = destBuf.writeInt32(nPrice[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		
			for (int i = 0; i < 20; i++) 
			{
				iRet = destBuf.writeInt32(nPriceOld[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		
			for (int i = 0; i < 20; i++) 
			{
				iRet = destBuf.writeInt32(nExpire[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		
		
			// The count is written before the three checks below. If one of them fails, destBuf
			// already holds the fixed part and the count.
			iRet = destBuf.writeInt16(nTLVNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
		
			if (0 > nTLVNum) 
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
		
			if (16 < nTLVNum) 
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
		
			// This can only trigger if astTLVInfo has been replaced by an array shorter than
			// nTLVNum. The constructor's 16 slots and the limit of 16 above rule it out otherwise.
			if (astTLVInfo.Length < nTLVNum) 
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
		
			// Only the leading nTLVNum slots are packed; for example, nTLVNum 3 writes
			// astTLVInfo[0] to [2] and ignores the rest.
			for (int i = 0; i < nTLVNum; i++) 
			{
				iRet = astTLVInfo[i].pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		
		    return iRet;
		}
		
		/// <summary>
		/// A constant bound, not computed from the current field values, so it is the same whatever
		/// nTLVNum holds.
		/// </summary>
		public  uint getMaxNetSize()
		{
			return 167066;
		}  
		
		
		/// <summary>
		/// Unlike the pack wrapper, usedSize is assigned even when unpack fails, set to whatever
		/// the read buffer reports as used at the point it stopped.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{ 
		    if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		    {
		        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		    }
		
		    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		    TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		
		    iRet = this.unpack(ref srcBuf, cutVer);
		
		    usedSize = srcBuf.getUsedSize();
		
		    return iRet;
		}
		/// <summary>
		/// Reads the fields in pack's order, overwriting this object's arrays element by element. A
		/// read error leaves earlier fields already replaced and later ones unchanged.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
		    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
			if (cutVer == 0 || CURRVERSION < cutVer)
		    {
		        cutVer = CURRVERSION;
		    }
		    if (BASEVERSION > cutVer) 
		    {
		        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }
		
			
			iRet = srcBuf.readInt32(ref iNCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
			for (int i = 0; i < 20; i++) 
			{
				iRet = srcBuf.readInt32(ref nID[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			for (int i = 0; i < 20; i++) 
			{
				iRet = srcBuf.readUInt8(ref szByStyle[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			for (int i = 0; i < 20; i++) 
			{
				iRet = srcBuf.readInt32(ref nPrice[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			for (int i = 0; i < 20; i++) 
			{
				iRet = srcBuf.readInt32(ref nPriceOld[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			for (int i = 0; i < 20; i++) 
			{
				iRet = srcBuf.readInt32(ref nExpire[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
		
			
			iRet = srcBuf.readInt16(ref nTLVNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
		
			// A negative count, or one above 16, is rejected before any TLV slot is read, but the
			// fixed fields above have already been overwritten.
			if (0 > nTLVNum) 
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
		
			if (16 < nTLVNum) 
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
		
			// A new array of exactly nTLVNum fresh units is allocated only when the current one is
			// too short. Otherwise the existing objects are reused, and slots at or past nTLVNum
			// keep their earlier contents.
			if (astTLVInfo.Length < nTLVNum) 
			{
				astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for (int i = 0; i < nTLVNum; i++) {
					astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			
			for (int i = 0; i < nTLVNum; i++) 
			{
				iRet = astTLVInfo[i].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		    return iRet;
		}
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
			{
			    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		
			iRet = load(ref srcBuf, cutVer);
		
			usedSize = srcBuf.getUsedSize();
		
			return iRet;
		}
		/// <summary>
		/// Differs from unpack in three ways. It calls disableEndian on the read buffer first, it
		/// does not range-check nTLVNum, and it reads all 16 TLV slots through their load method
		/// whatever the count says.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
		
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
			if (cutVer == 0 || CURRVERSION < cutVer)
		    {
		        cutVer = CURRVERSION;
		    }
		    if (BASEVERSION > cutVer) 
		    {
		        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }
		
			
			iRet = srcBuf.readInt32(ref iNCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
			
			
			for (int i = 0; i < 20; i++) 
			{
				iRet = srcBuf.readInt32(ref nID[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			
			
			for (int i = 0; i < 20; i++) 
			{
				iRet = srcBuf.readUInt8(ref szByStyle[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			
			
			for (int i = 0; i < 20; i++) 
			{
				iRet = srcBuf.readInt32(ref nPrice[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			
			
			for (int i = 0; i < 20; i++) 
			{
				iRet = srcBuf.readInt32(ref nPriceOld[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			
			
			for (int i = 0; i < 20; i++) 
			{
				iRet = srcBuf.readInt32(ref nExpire[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			
		
			iRet = srcBuf.readInt16(ref nTLVNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
		
			// Guarantees 16 slots, because the loop below reads exactly 16 units. nTLVNum only
			// records the value taken from the buffer.
			if (astTLVInfo.Length < 16) 
			{
				astTLVInfo = new TSOTLVUNIT[16];
				for (int i = 0; i < 16; i++) {
					astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			
			
			for (int i = 0; i < 16; i++) 
			{
				iRet = astTLVInfo[i].load(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
		    return iRet;
		
		}
		
		/// <summary>
		/// buffer receives the text produced so far even when visualize returns an error partway
		/// through.
		/// </summary>
		public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf();
			TdrError.ErrorType iRet = this.visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return iRet;
		}
		
		/// <summary>
		/// Scalars are printed with printVariable. Each array gets a printArray header, then its
		/// elements via sprintf, then a closing separator. nTLVNum is printed before its range
		/// check, so an out-of-range count appears in the output just before the error return.
		/// </summary>
		public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
		{
		    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
			
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator,
							    "[iNCount]","{0:d}", iNCount);
		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
		
			
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[nID]", 20);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
			for (int i = 0; i < 20; i++) 
			{
				iRet = destBuf.sprintf("{0:d}", nID[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			iRet = destBuf.sprintf("{0}", separator);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
		
			
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[szByStyle]", 20);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
			for (int i = 0; i < 20; i++) 
			{
				iRet = destBuf.sprintf("{0:d}", szByStyle[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			iRet = destBuf.sprintf("{0}", separator);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
		
			
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[nPrice]", 20);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
			for (int i = 0; i < 20; i++) 
			{
				iRet = destBuf.sprintf("{0:d}", nPrice[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			iRet = destBuf.sprintf("{0}", separator);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
		
			
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[nPriceOld]", 20);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
			for (int i = 0; i < 20; i++) 
			{
				iRet = destBuf.sprintf("{0:d}", nPriceOld[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			iRet = destBuf.sprintf("{0}", separator);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
		
			
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[nExpire]", 20);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
			for (int i = 0; i < 20; i++) 
			{
				iRet = destBuf.sprintf("{0:d}", nExpire[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			iRet = destBuf.sprintf("{0}", separator);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
		
			
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator,
							    "[nTLVNum]","{0:d}", nTLVNum);
		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
		
			if (0 > nTLVNum) 
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
		
			if (16 < nTLVNum) 
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
		
			for (int i = 0; i < nTLVNum; i++) 
			{
				// Null slots within the count are skipped without output, so the printed indices
				// can have gaps.
				if (astTLVInfo[i] == null) {
					continue;
				}
				
				iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]",i, true);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
				// A negative indent is passed to nested units unchanged; otherwise each nesting
				// level adds one, so indent 2 prints the units at indent 3.
				if (0 > indent) {
					iRet = astTLVInfo[i].visualize(ref destBuf, indent, separator);
				} else {
					iRet = astTLVInfo[i].visualize(ref destBuf, indent+1, separator);
				}
			
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		
		    return iRet;
		}
		
		/// <summary>
		/// Never succeeds: it returns either the buffer-parameter error or the error from the
		/// overload below.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
			{
			    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		
			iRet = this.getSizeInfo(srcBuf, ref sizeInfo);
		
			return iRet;
		}
		
		/// <summary>
		/// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO for every input and never assigns sizeInfo.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
		
		public int iNCount;
		public int[] nID;
		public byte[] szByStyle;
		public int[] nPrice;
		public int[] nPriceOld;
		public int[] nExpire;
		/// <summary>
		/// Number of leading astTLVInfo entries that pack, unpack and visualize process. Those
		/// three methods reject values below 0 or above 16.
		/// </summary>
		public short nTLVNum;
		/// <summary>
		/// Starts with 16 slots. When the current array is too short, unpack replaces it with
		/// exactly nTLVNum units and load replaces it with 16.
		/// </summary>
		public TSOTLVUNIT[] astTLVInfo;
	};
}
