/*
 * Packs, unpacks, loads and prints a record whose fields go in a fixed order: iNResult, szByCount,
 * nItemID, szByItemType, nItemValue, nPetSel, nTLVNum, then the TLV units. Each byte-array entry
 * point validates the buffer, wraps it in a TDR read, write or visual buffer, and hands off to the
 * buffer overload. Every step checks the returned error code and exits on the first failure, so a
 * failed call can leave fields or the output partly written. The counted TLV tail is written and
 * read only up to nTLVNum by pack and unpack, whereas load reads 16 units unconditionally.
 */
namespace ZalnoMex
{
	using tsf4g_tdr_csharp;
	
	/// <summary>
	/// The 4-entry and 80-entry arrays have no length on the wire. Changing any array size or
	/// moving a field in one method without matching the others breaks the layout between sender
	/// and receiver.
	/// </summary>
	public class TCMD_NOTIFY_PLAYERITEM : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Allocates each array at the length its loops index without bounds checks: 4 for
		/// szByCount and nPetSel, 80 for the three item arrays. It also creates all 16 TLV units so
		/// that construct and load can call into every slot.
		/// </summary>
		public  TCMD_NOTIFY_PLAYERITEM()
		{
			szByCount = new byte[4]; 
			nItemID = new int[80]; 
			szByItemType = new byte[80]; 
			nItemValue = new int[80]; 
			nPetSel = new int[4]; 
			astTLVInfo = new TSOTLVUNIT[16]; 
			for (int i = 0; i < 16; i++) {
				astTLVInfo[i] = new TSOTLVUNIT();
			}
		}
		
		/// <summary>
		/// Both constants are 1, so clamping maps any cutVer, including 0, to 1, and the
		/// BASEVERSION error cannot occur.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Only iNResult and nTLVNum are zeroed; szByCount, the item arrays and nPetSel are not
		/// cleared. Each of the 16 TLV slots is re-constructed, stopping at the first error.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
			iNResult = 0;
			
		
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
		/// On success, buffer is reassigned from the write buffer's start and usedSize receives the
		/// bytes written; on failure neither is touched.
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
		/// The fixed part is 4 + 4 + 80*4 + 80 + 80*4 + 4*4 + 2 = 746 bytes at these write widths,
		/// followed by nTLVNum TLV units.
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
		    
		   
			iRet = destBuf.writeInt32(iNResult);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
		
			for (int i = 0; i < 4; i++) 
			{
				iRet = destBuf.writeUInt8(szByCount[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		
			for (int i = 0; i < 80; i++) 
			{
				iRet = destBuf.writeInt32(nItemID[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		
			for (int i = 0; i < 80; i++) 
			{
				iRet = destBuf.writeUInt8(szByItemType[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		
			for (int i = 0; i < 80; i++) 
			{
				iRet = destBuf.writeInt32(nItemValue[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		
			for (int i = 0; i < 4; i++) 
			{
				iRet = destBuf.writeInt32(nPetSel[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
		
		
			// The count is already in destBuf when the checks below can still fail, so the caller
			// sees an error after partial output.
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
		
			// Only fires if astTLVInfo was swapped for an array shorter than nTLVNum. The default
			// 16 slots and the 16 limit exclude it otherwise.
			if (astTLVInfo.Length < nTLVNum) 
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
		
			// Units past nTLVNum are not written; with nTLVNum 0, nothing follows the count.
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
		/// A hard-coded maximum that does not vary with nTLVNum or the array contents.
		/// </summary>
		public  uint getMaxNetSize()
		{
			return 167466;
		}  
		
		
		/// <summary>
		/// usedSize is set whether or not unpacking succeeds, so after a failure it reflects how
		/// far the read buffer got.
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
		/// Reads each field into the existing arrays in the same sequence pack writes. An error
		/// midway leaves a mix of new and old values.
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
		
			
			iRet = srcBuf.readInt32(ref iNResult);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
			for (int i = 0; i < 4; i++) 
			{
				iRet = srcBuf.readUInt8(ref szByCount[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			for (int i = 0; i < 80; i++) 
			{
				iRet = srcBuf.readInt32(ref nItemID[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			for (int i = 0; i < 80; i++) 
			{
				iRet = srcBuf.readUInt8(ref szByItemType[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			for (int i = 0; i < 80; i++) 
			{
				iRet = srcBuf.readInt32(ref nItemValue[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			for (int i = 0; i < 4; i++) 
			{
				iRet = srcBuf.readInt32(ref nPetSel[i]);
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
		
			// A negative count, or one above 16, is rejected here, after all fixed fields have
			// already been replaced from the buffer.
			if (0 > nTLVNum) 
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
		
			if (16 < nTLVNum) 
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
		
			// The array is reallocated to exactly nTLVNum fresh units only when it is too short.
			// An adequate array is kept, and its entries beyond the count retain stale data.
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
		/// Unlike unpack, this calls disableEndian before reading, skips the 0 to 16 check on
		/// nTLVNum, and loads all 16 TLV slots regardless of the count.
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
		
			
			iRet = srcBuf.readInt32(ref iNResult);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
			
			
			for (int i = 0; i < 4; i++) 
			{
				iRet = srcBuf.readUInt8(ref szByCount[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			
			
			for (int i = 0; i < 80; i++) 
			{
				iRet = srcBuf.readInt32(ref nItemID[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			
			
			for (int i = 0; i < 80; i++) 
			{
				iRet = srcBuf.readUInt8(ref szByItemType[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			
			
			for (int i = 0; i < 80; i++) 
			{
				iRet = srcBuf.readInt32(ref nItemValue[i]);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
				{
					return iRet;
				}
			}
			
			
			for (int i = 0; i < 4; i++) 
			{
				iRet = srcBuf.readInt32(ref nPetSel[i]);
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
		
			// Grows the array to 16 fresh units if needed, because the loop below always loads 16.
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
		/// The caller's string is overwritten with the partial text even when an error is returned.
		/// </summary>
		public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf();
			TdrError.ErrorType iRet = this.visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return iRet;
		}
		
		/// <summary>
		/// Each scalar is one printVariable call. Each array is a printArray header plus one
		/// sprintf per element and a final separator. nTLVNum is printed before being
		/// range-checked.
		/// </summary>
		public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
		{
		    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
			
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator,
							    "[iNResult]","{0:d}", iNResult);
		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
		
			
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[szByCount]", 4);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
			for (int i = 0; i < 4; i++) 
			{
				iRet = destBuf.sprintf("{0:d}", szByCount[i]);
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
		
			
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[nItemID]", 80);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
			for (int i = 0; i < 80; i++) 
			{
				iRet = destBuf.sprintf("{0:d}", nItemID[i]);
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
		
			
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[szByItemType]", 80);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
			for (int i = 0; i < 80; i++) 
			{
				iRet = destBuf.sprintf("{0:d}", szByItemType[i]);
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
		
			
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[nItemValue]", 80);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
			for (int i = 0; i < 80; i++) 
			{
				iRet = destBuf.sprintf("{0:d}", nItemValue[i]);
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
		
			
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[nPetSel]", 4);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) 
			{
				return iRet;
			}
			for (int i = 0; i < 4; i++) 
			{
				iRet = destBuf.sprintf("{0:d}", nPetSel[i]);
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
		
			// An out-of-range count returns an error after everything above has already been
			// printed.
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
				// A null unit inside the count is skipped, leaving its index absent from the
				// output.
				if (astTLVInfo[i] == null) {
					continue;
				}
				
				iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]",i, true);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
				// A negative indent is forwarded as is; a non-negative one is increased by one for
				// nested units, for example from 0 to 1.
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
		/// Always returns an error code: either the buffer-parameter error or the fixed code from
		/// the overload below.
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
		/// Unconditionally returns TDR_ERR_HAVE_NOT_SET_SIZEINFO and leaves sizeInfo unchanged.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
		
		public int iNResult;
		public byte[] szByCount;
		public int[] nItemID;
		public byte[] szByItemType;
		public int[] nItemValue;
		public int[] nPetSel;
		/// <summary>
		/// Count of leading astTLVInfo units that pack, unpack and visualize use. Those three
		/// methods require it to be between 0 and 16.
		/// </summary>
		public short nTLVNum;
		/// <summary>
		/// Created with 16 units. unpack may replace it with nTLVNum units, and load with 16, when
		/// the current array is too short.
		/// </summary>
		public TSOTLVUNIT[] astTLVInfo;
	};
}
