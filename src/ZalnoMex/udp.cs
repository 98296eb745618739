/*
 * Serializes four message records with the tsf4g TDR buffer classes. For each class, pack writes
 * the fields in declaration order to a TdrWriteBuf, and unpack reads them back in the same order.
 * load reads the same layout after calling disableEndian on the source buffer, and visualize
 * prints each field as labelled text. The byte-array overloads check the array, wrap it in a
 * buffer object and delegate to the buffer-object overloads, so all the encoding logic lives in
 * the latter. SoNotifyMsgTV is the only record with a nested value: the iType read or written just
 * before stValue is passed as the selector for stValue's own methods.
 */
using tsf4g_tdr_csharp;
namespace ZalnoMex
{
	/// <summary>
	/// Wire layout is iType as 4 bytes, iEno as 4 bytes, then stValue. Every method here handles
	/// iType before stValue because stValue's selector is taken from iType.
	/// </summary>
	public class SoNotifyMsgTV : tsf4g_csharp_interface,IPackable,IUnpackable
	{
		/// <summary>
		/// Widened to long and handed to every stValue call as its selector, so it has to match the
		/// variant of data held in stValue when packing or visualizing.
		/// </summary>
		public int iType;
		public int iEno;
		public USJMsgTVValue stValue;
		
		public SoNotifyMsgTV()
		{
			// Allocated once here so construct, pack, unpack, load and visualize can call into
			// stValue without a null check; construct resets it in place rather than replacing it.
			stValue = new USJMsgTVValue();
		}

		public const uint BASEVERSION = 1;
		public const uint CURRVERSION = 1;
		/// <summary>
		/// Clears iType before reading it as the selector, so stValue is always reset with selector
		/// 0; if stValue's reset fails, that error is returned as is.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			iType = 0;
			iEno = 0;
			{
		        long selectorTemp = iType;
		        iRet = stValue.construct(selectorTemp);
		        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		        {
		        	return iRet;
		        }
	        }
			return iRet;
		}
		
		/*pack,host to net order*/
		public TdrError.ErrorType pack(
			ref byte[] buffer, 
			int size,
			ref int usedSize,
			
			uint cutVer 
			)
		{
			// Rejects a null or empty array, and a size beyond the array; e.g. a 100-byte array
			// with size 200 fails here before anything is written.
			if (buffer == null || buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			
			TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer);
			
			// buffer and usedSize are assigned only on success, so after a failed pack the
			// caller's usedSize keeps whatever value it had.
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			
			return iRet;
			
		}
		
		/*pack,host to net order*/
		public TdrError.ErrorType pack(
			ref TdrWriteBuf destBuf,
			
			uint cutVer 
			)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			
			// Normalizes the requested version: 0 or anything above CURRVERSION becomes
			// CURRVERSION, e.g. 0 → 1 and 5 → 1. While both constants are 1, cutVer is always 1
			// after this step, so the next check cannot trigger.
			if (cutVer == 0 || SoNotifyMsgTV.CURRVERSION < cutVer)
			{
				cutVer = SoNotifyMsgTV.CURRVERSION;
			}
			
			if (SoNotifyMsgTV.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			
			// Each write is checked and the method returns at the first failure; bytes written
			// before that stay in destBuf.
			iRet = destBuf.writeInt32(iType);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = destBuf.writeInt32(iEno);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
	{
	        // The selector is taken after iType has been written, and cutVer is passed on so
	        // stValue is encoded under the same normalized version.
	        long selectorTemp = iType;
	        iRet = stValue.pack(selectorTemp,
	        ref destBuf, cutVer);
	        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
	        {
	        	return iRet;
	        }
	        	
	}
			
			
			
			return iRet;
		}
		
		/*get the max pack size*/
		public uint getMaxNetSize()
		{
			// Fixed upper bound returned as is; it does not depend on the current field values or
			// on iType.
			uint maxSize = 833698;
			return maxSize;
		}
		
		/*unpack, net to host order*/
		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			
			uint cutVer
			)
		{
			if (buffer == null || buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
	
			TdrError.ErrorType iRet = this.unpack(ref srcBuf,cutVer);
			
			// Unlike pack, usedSize is reported even when unpacking fails, showing how far reading
			// got before the error.
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}

		/*unpack, net to host order*/
		public TdrError.ErrorType unpack(
			ref TdrReadBuf srcBuf,
			
			uint cutVer
			)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || SoNotifyMsgTV.CURRVERSION < cutVer)
			{
				cutVer = SoNotifyMsgTV.CURRVERSION;
			}
			
			if (SoNotifyMsgTV.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			// Must mirror pack's order exactly; iType is read first because the selector for
			// stValue comes from it.
			iRet = srcBuf.readInt32(ref iType);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iEno);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			{
		        // Uses the iType just read from the buffer, so stValue is decoded according to the
		        // type that arrived, not the type held before the call.
		        long selectorTemp = iType;
		        iRet = stValue.unpack(selectorTemp,
		        ref srcBuf, cutVer);
		        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		        {
		        	return iRet;
		        }
	        	
	        }
	        
			return iRet;
		}


		public TdrError.ErrorType load(
			ref byte[] buffer, 
			int size,
			ref int usedSize,
			
			uint cutVer 
			)
		{
			if (buffer == null || buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			
			TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
			
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}		
		
		public TdrError.ErrorType load(
			ref TdrReadBuf srcBuf,
			
			uint cutVer 
			)
		{
			// The only difference from unpack is this call on the caller's buffer object; field
			// order, version handling and the selector step are the same.
			srcBuf.disableEndian();
			
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || SoNotifyMsgTV.CURRVERSION < cutVer)
			{
				cutVer = SoNotifyMsgTV.CURRVERSION;
			}
			
			if (SoNotifyMsgTV.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = srcBuf.readInt32(ref iType);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iEno);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			{
		        long selectorTemp = iType;
		        iRet = stValue.load(selectorTemp,
		        ref srcBuf, cutVer);
		        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		        {
		        	return iRet;
		        }
	        	
	        }
	        
			return iRet;
		}
		
		/*visualize*/
		public TdrError.ErrorType visualize(
			ref string buffer,
			
			int indent, 
			char separator
			)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf();
			
			TdrError.ErrorType iRet = this.visualize(ref destBuf, indent,separator);
			
			// The text is copied out whether or not visualize succeeded, so on an error the caller
			// gets the partial output.
			buffer = destBuf.getVisualBuf();
			
			return iRet;
		}
		
		/*visualize*/
		public TdrError.ErrorType visualize(
			ref TdrVisualBuf destBuf,
			
			int indent,
			char separator
			)
		{

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			
			// Integer fields are widened to long and printed with "{0:d}".
			iRet = TdrBufUtil.printVariable(ref destBuf, indent,separator, "[iType]", "{0:d}", (long)iType);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
	
			iRet = TdrBufUtil.printVariable(ref destBuf, indent,separator, "[iEno]", "{0:d}", (long)iEno);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			iRet = TdrBufUtil.printVariable(ref destBuf, indent,separator, "[stValue]",true);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
	{
	        long selectorTemp = iType;
	        // A negative indent is passed down unchanged; otherwise stValue's fields are nested
	        // one level deeper, e.g. indent 2 → 3.
	        if (0 > indent)
	        {
	            iRet = stValue.visualize(selectorTemp,ref destBuf, indent, separator);
	        }
	        else
	        {
	            iRet = stValue.visualize(selectorTemp,ref destBuf, indent + 1, separator);
	        }
	        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
	        {
	        	return iRet;
	        }

	}
			
			return iRet;
		}
		
		
		/*get size info from buffer*/
		public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			// After these checks the call is delegated to the overload below, which never writes
			// sizeInfo, so the caller's value is left as it was.
			if (buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			} 
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.getSizeInfo(srcBuf,ref sizeInfo);	
	        
			return iRet;
		}
		
		/*get size info*/
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
		{
	        // No size field is defined for this record, so this always reports the size as unset.
	        return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}


	}
	/// <summary>
	/// A single 16-bit field; the whole record is 2 bytes on the wire.
	/// </summary>
	public class TDefaultInfo : tsf4g_csharp_interface,IPackable,IUnpackable
	{
		public short nDefault;
		
		public TDefaultInfo()
		{
		}

		public const uint BASEVERSION = 1;
		public const uint CURRVERSION = 1;
		/// <summary>
		/// Unlike SoNotifyMsgTV.construct, this leaves nDefault unchanged.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		/*pack,host to net order*/
		public TdrError.ErrorType pack(
			ref byte[] buffer, 
			int size,
			ref int usedSize,
			
			uint cutVer 
			)
		{
			if (buffer == null || buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			
			TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer);
			
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			
			return iRet;
			
		}
		
		/*pack,host to net order*/
		public TdrError.ErrorType pack(
			ref TdrWriteBuf destBuf,
			
			uint cutVer 
			)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			
			if (cutVer == 0 || TDefaultInfo.CURRVERSION < cutVer)
			{
				cutVer = TDefaultInfo.CURRVERSION;
			}
			
			if (TDefaultInfo.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			
			// The single 16-bit write matches the 2 bytes returned by getMaxNetSize.
			iRet = destBuf.writeInt16(nDefault);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			return iRet;
		}
		
		/*get the max pack size*/
		public uint getMaxNetSize()
		{
			// One int16 field = 2 bytes.
			uint maxSize = 2;
			return maxSize;
		}
		
		/*unpack, net to host order*/
		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			
			uint cutVer
			)
		{
			if (buffer == null || buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
	
			TdrError.ErrorType iRet = this.unpack(ref srcBuf,cutVer);
			
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}

		/*unpack, net to host order*/
		public TdrError.ErrorType unpack(
			ref TdrReadBuf srcBuf,
			
			uint cutVer
			)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || TDefaultInfo.CURRVERSION < cutVer)
			{
				cutVer = TDefaultInfo.CURRVERSION;
			}
			
			if (TDefaultInfo.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = srcBuf.readInt16(ref nDefault);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			return iRet;
		}


		public TdrError.ErrorType load(
			ref byte[] buffer, 
			int size,
			ref int usedSize,
			
			uint cutVer 
			)
		{
			if (buffer == null || buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			
			TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
			
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}		
		
		public TdrError.ErrorType load(
			ref TdrReadBuf srcBuf,
			
			uint cutVer 
			)
		{
			// Same read as unpack, preceded by disableEndian on the caller's buffer.
			srcBuf.disableEndian();
			
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || TDefaultInfo.CURRVERSION < cutVer)
			{
				cutVer = TDefaultInfo.CURRVERSION;
			}
			
			if (TDefaultInfo.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = srcBuf.readInt16(ref nDefault);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			return iRet;
		}
		
		/*visualize*/
		public TdrError.ErrorType visualize(
			ref string buffer,
			
			int indent, 
			char separator
			)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf();
			
			TdrError.ErrorType iRet = this.visualize(ref destBuf, indent,separator);
			
			buffer = destBuf.getVisualBuf();
			
			return iRet;
		}
		
		/*visualize*/
		public TdrError.ErrorType visualize(
			ref TdrVisualBuf destBuf,
			
			int indent,
			char separator
			)
		{

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			
			// Prints the short after widening it to long.
			iRet = TdrBufUtil.printVariable(ref destBuf, indent,separator, "[nDefault]", "{0:d}", (long)nDefault);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			return iRet;
		}
		
		
		/*get size info from buffer*/
		public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			if (buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			} 
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.getSizeInfo(srcBuf,ref sizeInfo);	
	        
			return iRet;
		}
		
		/*get size info*/
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
		{
	        return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}


	}
	/// <summary>
	/// Fixed array of four 32-bit values with no count on the wire; every loop uses the literal 4,
	/// not Trust.Length.
	/// </summary>
	public class TTrustInfo : tsf4g_csharp_interface,IPackable,IUnpackable
	{
		public int[] Trust;
		
		public TTrustInfo()
		{
			// Exactly 4 slots, matching the literal bound in pack, unpack, load and visualize.
			Trust = new int[4];
		}

		public const uint BASEVERSION = 1;
		public const uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		/*pack,host to net order*/
		public TdrError.ErrorType pack(
			ref byte[] buffer, 
			int size,
			ref int usedSize,
			
			uint cutVer 
			)
		{
			if (buffer == null || buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			
			TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer);
			
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			
			return iRet;
			
		}
		
		/*pack,host to net order*/
		public TdrError.ErrorType pack(
			ref TdrWriteBuf destBuf,
			
			uint cutVer 
			)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			
			if (cutVer == 0 || TTrustInfo.CURRVERSION < cutVer)
			{
				cutVer = TTrustInfo.CURRVERSION;
			}
			
			if (TTrustInfo.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
		
			// Always writes four values with no length prefix; e.g. {1,2,3,4} produces 16 bytes.
			for (int i0 = 0; i0 < 4; i0++)
			{
				iRet = destBuf.writeInt32(Trust[i0]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				
			}
			
			return iRet;
		}
		
		/*get the max pack size*/
		public uint getMaxNetSize()
		{
			// 4 elements × 4 bytes = 16.
			uint maxSize = 16;
			return maxSize;
		}
		
		/*unpack, net to host order*/
		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			
			uint cutVer
			)
		{
			if (buffer == null || buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
	
			TdrError.ErrorType iRet = this.unpack(ref srcBuf,cutVer);
			
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}

		/*unpack, net to host order*/
		public TdrError.ErrorType unpack(
			ref TdrReadBuf srcBuf,
			
			uint cutVer
			)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || TTrustInfo.CURRVERSION < cutVer)
			{
				cutVer = TTrustInfo.CURRVERSION;
			}
			
			if (TTrustInfo.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			for (int i0 = 0; i0 < 4; i0++)
			{
				// Reads into the existing array one slot at a time; if slot k fails, slots before
				// k have already been overwritten.
				iRet = srcBuf.readInt32(ref Trust[i0]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				
			}
	        
			return iRet;
		}


		public TdrError.ErrorType load(
			ref byte[] buffer, 
			int size,
			ref int usedSize,
			
			uint cutVer 
			)
		{
			if (buffer == null || buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			
			TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
			
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}		
		
		public TdrError.ErrorType load(
			ref TdrReadBuf srcBuf,
			
			uint cutVer 
			)
		{
			srcBuf.disableEndian();
			
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || TTrustInfo.CURRVERSION < cutVer)
			{
				cutVer = TTrustInfo.CURRVERSION;
			}
			
			if (TTrustInfo.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
	
			// Same four-slot read as unpack, after disableEndian.
			for (int i0=0; i0<4; i0++)
			{
				iRet = srcBuf.readInt32(ref Trust[i0]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				
			}
	        
			return iRet;
		}
		
		/*visualize*/
		public TdrError.ErrorType visualize(
			ref string buffer,
			
			int indent, 
			char separator
			)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf();
			
			TdrError.ErrorType iRet = this.visualize(ref destBuf, indent,separator);
			
			buffer = destBuf.getVisualBuf();
			
			return iRet;
		}
		
		/*visualize*/
		public TdrError.ErrorType visualize(
			ref TdrVisualBuf destBuf,
			
			int indent,
			char separator
			)
		{

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			
			// Prints the "[Trust]" header with count 4, then the values, then the separator.
			iRet = TdrBufUtil.printArray(ref destBuf, indent,separator, "[Trust]", 4);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
				
	
			for (int i0=0; i0<4; i0++)
			{
				iRet = destBuf.sprintf("{0:d}", Trust[i0]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			
			// The separator ends the array's output after the last value.
			iRet = destBuf.sprintf("{0}", separator);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			return iRet;
		}
		
		
		/*get size info from buffer*/
		public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			// Checks the array and delegates to the overload below, which always reports the size
			// as unset.
			if (buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			} 
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.getSizeInfo(srcBuf,ref sizeInfo);	
	        
			return iRet;
		}
		
		/*get size info*/
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
		{
	        return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}


	}
	/// <summary>
	/// Variable-length array: a 32-bit count followed by that many 32-bit cards, with at most 25.
	/// </summary>
	public class TChooseCards : tsf4g_csharp_interface,IPackable,IUnpackable
	{
		/// <summary>
		/// Number of valid entries at the front of Cards; pack, unpack and visualize accept only 0
		/// to 25.
		/// </summary>
		public int iCardsNum;
		public int[] Cards;
		
		public TChooseCards()
		{
			// Capacity 25 is the maximum count the range checks allow.
			Cards = new int[25];
		}

		public const uint BASEVERSION = 1;
		public const uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		
		/*pack,host to net order*/
		public TdrError.ErrorType pack(
			ref byte[] buffer, 
			int size,
			ref int usedSize,
			
			uint cutVer 
			)
		{
			if (buffer == null || buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			
			TdrError.ErrorType iRet = this.pack(ref destBuf,cutVer);
			
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			
			return iRet;
			
		}
		
		/*pack,host to net order*/
		public TdrError.ErrorType pack(
			ref TdrWriteBuf destBuf,
			
			uint cutVer 
			)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			
			if (cutVer == 0 || TChooseCards.CURRVERSION < cutVer)
			{
				cutVer = TChooseCards.CURRVERSION;
			}
			
			if (TChooseCards.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			// The count is written before it is validated, so when a check below fails destBuf
			// already holds these 4 bytes.
			iRet = destBuf.writeInt32(iCardsNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// A negative count fails first, then a count above 25; e.g. -1 gives
			// TDR_ERR_MINUS_REFER_VALUE and 30 gives TDR_ERR_REFER_SURPASS_COUNT.
			if(0 > iCardsNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if(25 < iCardsNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			// Covers a caller who has replaced Cards with an array shorter than the count.
			if (Cards.Length < iCardsNum)
			{
		        return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			
		
			// Only the first iCardsNum entries are sent; e.g. a count of 3 gives 4 + 3×4 = 16
			// bytes in total.
			for (int i0 = 0; i0 < iCardsNum; i0++)
			{
				iRet = destBuf.writeInt32(Cards[i0]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				
			}
			
			return iRet;
		}
		
		/*get the max pack size*/
		public uint getMaxNetSize()
		{
			// 4-byte count + 25 × 4-byte cards = 104.
			uint maxSize = 104;
			return maxSize;
		}
		
		/*unpack, net to host order*/
		public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			
			uint cutVer
			)
		{
			if (buffer == null || buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
	
			TdrError.ErrorType iRet = this.unpack(ref srcBuf,cutVer);
			
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}

		/*unpack, net to host order*/
		public TdrError.ErrorType unpack(
			ref TdrReadBuf srcBuf,
			
			uint cutVer
			)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || TChooseCards.CURRVERSION < cutVer)
			{
				cutVer = TChooseCards.CURRVERSION;
			}
			
			if (TChooseCards.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = srcBuf.readInt32(ref iCardsNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// Rejects an out-of-range count from the wire before it is used to size or index
			// Cards.
			if(0 > iCardsNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if(25 < iCardsNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			// The array is only ever grown, never shrunk; entries beyond the count keep earlier
			// values. With the 25-slot constructor array this only triggers if Cards was replaced
			// with a shorter array.
			if (Cards.Length < iCardsNum)
			{
				Cards = new int[iCardsNum];
			}
			
		
			// Reads exactly the received count; e.g. a count of 2 consumes 4 + 8 = 12 bytes.
			for (int i0 = 0; i0 < iCardsNum; i0++)
			{
				iRet = srcBuf.readInt32(ref Cards[i0]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				
			}
	        
			return iRet;
		}


		public TdrError.ErrorType load(
			ref byte[] buffer, 
			int size,
			ref int usedSize,
			
			uint cutVer 
			)
		{
			if (buffer == null || buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			
			TdrError.ErrorType iRet = this.load(ref srcBuf,cutVer);
			
			usedSize = srcBuf.getUsedSize();
			
			return iRet;
		}		
		
		public TdrError.ErrorType load(
			ref TdrReadBuf srcBuf,
			
			uint cutVer 
			)
		{
			srcBuf.disableEndian();
			
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || TChooseCards.CURRVERSION < cutVer)
			{
				cutVer = TChooseCards.CURRVERSION;
			}
			
			if (TChooseCards.BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
	
			// Unlike unpack, the count read here is not range-checked and does not control how
			// many cards are read.
			iRet = srcBuf.readInt32(ref iCardsNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
	        
			// Ensures 25 slots exist for the fixed-size read below.
			if (Cards.Length < 25)
	    	{
				Cards = new int[25];
			}
			
			
	        // Always reads all 25 slots whatever iCardsNum says, so load consumes 4 + 100 = 104
	        // bytes, matching getMaxNetSize.
	        for (int i0=0; i0<25; i0++)
	        {
				iRet = srcBuf.readInt32(ref Cards[i0]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				
			}
	
			return iRet;
		}
		
		/*visualize*/
		public TdrError.ErrorType visualize(
			ref string buffer,
			
			int indent, 
			char separator
			)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf();
			
			TdrError.ErrorType iRet = this.visualize(ref destBuf, indent,separator);
			
			// Text is returned even when visualize fails partway through.
			buffer = destBuf.getVisualBuf();
			
			return iRet;
		}
		
		/*visualize*/
		public TdrError.ErrorType visualize(
			ref TdrVisualBuf destBuf,
			
			int indent,
			char separator
			)
		{

			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			
			iRet = TdrBufUtil.printVariable(ref destBuf, indent,separator, "[iCardsNum]", "{0:d}", (long)iCardsNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// The count has already been printed when these checks run, so an out-of-range count
			// leaves that line in the output before the error is returned.
			if(0 > iCardsNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if(25 < iCardsNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			// The header and the loop use iCardsNum, so only the valid front part of Cards is
			// shown; e.g. a count of 2 prints two values.
			iRet = TdrBufUtil.printArray(ref destBuf, indent,separator, "[Cards]", iCardsNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
				
	
			for (int i0=0; i0<iCardsNum; i0++)
			{
				iRet = destBuf.sprintf("{0:d}", Cards[i0]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			
			// The separator closes the card list, including when the count is 0 and no values are
			// printed.
			iRet = destBuf.sprintf("{0}", separator);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			return iRet;
		}
		
		
		/*get size info from buffer*/
		public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			// Validates the array and delegates to the overload below, which always reports the
			// size as unset.
			if (buffer.Length == 0 || size > buffer.Length)
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			} 
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.getSizeInfo(srcBuf,ref sizeInfo);	
	        
			return iRet;
		}
		
		/*get size info*/
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
		{
	        // No size field is defined for this record; this result is fixed.
	        return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}


	}
}
