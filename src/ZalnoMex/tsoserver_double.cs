/*
 * Three message records are turned into bytes and back through the tsf4g_tdr_csharp buffers. They
 * are a start notice with scalar fields and one fixed array, a request carrying a ratio plus a
 * counted list of up to 16 TSOTLVUNIT entries, and a result notice with seat, result and four
 * ratios. Each record writes its fields in declaration order in pack, reads them back in the same
 * order in unpack or load, and prints them as labelled text in visualize. Every byte[] entry point
 * checks the buffer, wraps it in a TdrWriteBuf, TdrReadBuf or TdrVisualBuf, and hands off to the
 * buffer overload that does the work. Each step returns a TdrError.ErrorType, and the first
 * non-success code stops the sequence, so a failed call can leave a record partly filled or a
 * buffer partly written.
 */
using System;
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
/// <summary>
/// Start notice with a fixed 28-byte layout: no field is optional, and SuperDoubleCardsNum is
/// written and read as exactly four Int32 values.
/// </summary>
public class TCMD_NOTIFY_DOUBLE_SECTION_START_SF : tsf4g_csharp_interface,IPackable,IUnpackable
{
	/// <summary>
	/// BASEVERSION and CURRVERSION bound the cutVer argument; with both at 1, every call that gets
	/// past the version check works on version 1.
	/// </summary>
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;
	
	/// <summary>
	/// Allocates the four-slot array that pack, unpack, load and visualize index from 0 to 3; a
	/// shorter array assigned later makes those loops throw IndexOutOfRangeException.
	/// </summary>
	public TCMD_NOTIFY_DOUBLE_SECTION_START_SF()
	{
SuperDoubleCardsNum = new int[4];
	}
	
	 public Int32 iMinDoubleDoner;
	 public Int16 nDoubleSecond;
	 public Int32 iDoubleSkipReason;
	 /// <summary>
	 /// Must hold at least four elements; only indices 0 to 3 are serialized or printed.
	 /// </summary>
	 public Int32[] SuperDoubleCardsNum;
	 public Int16 nDoubleFinishWaitSecond;
	/// <summary>
	/// Leaves every field and the array as they are and reports success.
	/// </summary>
	public TdrError.ErrorType construct() 

{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		

		return iRet;
	}

	/// <summary>
	/// Rejects a null or empty buffer, or a size larger than its length, before writing anything.
	/// buffer and usedSize are only updated when the inner pack succeeds, so on failure usedSize
	/// keeps the caller's value.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) 

{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size); 
		TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}		

		return iRet;
	}

	/// <summary>
	/// Writes the fields in declaration order and stops at the first failing write, which can leave
	/// the writer holding only some of the fields.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		
		// A cutVer of 0, or one above CURRVERSION, means the current version: 0 becomes 1 and 5
		// becomes 1. With both constants at 1, every value ends up as 1, so the following check
		// passes.
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(this.iMinDoubleDoner);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt16(this.nDoubleSecond);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iDoubleSkipReason);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Exactly four entries are written whatever they hold, giving 16 of the 28 bytes.
		for (int i1 = 0; i1 < 4; ++i1)
		{
		iRet = destBuf.writeInt32(this.SuperDoubleCardsNum[i1]);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
		return iRet;
		}
		}

		iRet = destBuf.writeInt16(this.nDoubleFinishWaitSecond);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


        return iRet;
	}

	/// <summary>
	/// Sum of the field widths: 4 + 2 + 4 + 4*4 + 2 = 28 bytes.
	/// </summary>
	public UInt32 getMaxNetSize()
{
return 28;
}	

	/// <summary>
	/// Unlike pack, this sets usedSize even when reading fails, so it reports how far the reader
	/// got before the error.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) 

{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf destBuf = new TdrReadBuf(ref buffer,size); 
		TdrError.ErrorType iRet = unpack(ref destBuf,cutVer);
		usedSize = destBuf.getUsedSize();
		return iRet;
	}


	/// <summary>
	/// Reads fields with the same widths and order that pack writes them; fields read before a
	/// failing read keep their new values.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer) 
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		
		
		
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	    iRet = srcBuf.readInt32(ref iMinDoubleDoner);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

			    iRet = srcBuf.readInt16(ref nDoubleSecond);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

			    iRet = srcBuf.readInt32(ref iDoubleSkipReason);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

						// Reads into the existing array in place, so it must already have four
						// slots.
						for (int i1 = 0; i1 < 4; ++i1)
		{
	    iRet = srcBuf.readInt32(ref SuperDoubleCardsNum[i1]);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
		return iRet;
		}
		}

			    iRet = srcBuf.readInt16(ref nDoubleFinishWaitSecond);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		return iRet;
	}

	/// <summary>
	/// Same buffer checks and usedSize rule as unpack, but routes to load.
	/// </summary>
	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) 

{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf destBuf = new TdrReadBuf(ref buffer,size); 
		TdrError.ErrorType iRet = load(ref destBuf,cutVer);
		usedSize = destBuf.getUsedSize();
		return iRet;

	}
	
	/// <summary>
	/// Same field sequence as unpack; the difference is the disableEndian call made on the reader
	/// before any field is read.
	/// </summary>
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer) 
	{
		srcBuf.disableEndian();

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		
		
		
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	    iRet = srcBuf.readInt32(ref iMinDoubleDoner);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

			    iRet = srcBuf.readInt16(ref nDoubleSecond);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

			    iRet = srcBuf.readInt32(ref iDoubleSkipReason);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

						for (int i1 = 0; i1 < 4; ++i1)
		{
	    iRet = srcBuf.readInt32(ref SuperDoubleCardsNum[i1]);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
		return iRet;
		}
		}

			    iRet = srcBuf.readInt16(ref nDoubleFinishWaitSecond);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		return iRet;
	}


	/// <summary>
	/// Creates a fresh TdrVisualBuf, fills it through the overload below, and returns its text even
	/// when that overload stopped on an error.
	/// </summary>
	public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
	{
		TdrVisualBuf visualBuf = new TdrVisualBuf();
		TdrError.ErrorType iRet = visualize(ref visualBuf,indent,separator);
		buffer = visualBuf.getVisualBuf();
		return iRet;
	}
	/// <summary>
	/// Emits one labelled entry per field through TdrBufUtil in declaration order, ending early on
	/// the first failing print.
	/// </summary>
	public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iMinDoubleDoner]", "{0:d}", iMinDoubleDoner);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nDoubleSecond]", "{0:d}", nDoubleSecond);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iDoubleSkipReason]", "{0:d}", iDoubleSkipReason);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
				
		// The array is printed as a header from printArray, then the four values, then one
		// separator that closes the entry.
		iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[SuperDoubleCardsNum]", 4);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		for (int i1 = 0; i1 < 4; ++i1)
		{
		iRet = destBuf.sprintf("{0:d}",this.SuperDoubleCardsNum[i1]);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
		return iRet;
		}
		}
	        
		iRet = destBuf.sprintf("{0}",separator);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nDoubleFinishWaitSecond]", "{0:d}", nDoubleFinishWaitSecond);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
				

		return iRet;
	}
	/// <summary>
	/// Builds a reader over the buffer only to forward to the overload below, which computes no
	/// size.
	/// </summary>
	public TdrError.ErrorType getSizeInfo(Byte[] buffer, int size, ref UInt32 sizeInfo) 

{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size); 
		TdrError.ErrorType iRet = getSizeInfo(srcBuf,ref sizeInfo);
		return iRet;
	}

	/// <summary>
	/// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO on every call and leaves sizeInfo unchanged.
	/// </summary>
	public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)	
	{
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
}

}
	/// <summary>
	/// Request with a ratio and a counted list. pack and unpack process only the first nTLVNum of
	/// the astTLVInfo slots, with the count limited to 0 to 16, while load reads all 16 slots.
	/// </summary>
	public class TCMD_REQUEST_DOUBLE_SF : tsf4g_csharp_interface,IPackable,IUnpackable
	{
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 1;
		
		/// <summary>
		/// Fills all 16 slots with new TSOTLVUNIT objects, so the loops in construct, pack and load
		/// find no null entry.
		/// </summary>
		public TCMD_REQUEST_DOUBLE_SF()
		{
			this.astTLVInfo = new TSOTLVUNIT[16];
			for (int i1 = 0; i1 < 16; ++i1)
			{
				this.astTLVInfo[i1] = new TSOTLVUNIT();
			}

		}
		
		 public Int32 iRatio;
		 /// <summary>
		 /// Count of used astTLVInfo entries; pack, unpack and visualize reject values below 0 or
		 /// above 16.
		 /// </summary>
		 public Int16 nTLVNum;
		 public TSOTLVUNIT[] astTLVInfo;
		/// <summary>
		/// Zeroes iRatio and nTLVNum, then calls construct on all 16 slots and stops at the first
		/// that fails; it expects all 16 slots to be present.
		/// </summary>
		public TdrError.ErrorType construct() 

{
TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		
        this.iRatio = 0;
				this.nTLVNum = 0;
				
for( int i2=0; i2<16;++i2)
{
iRet = this.astTLVInfo[i2].construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
		return iRet;
		}
}

 
											
				
				

		return iRet;
	}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) 

{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size); 
		TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}		

		return iRet;
	}

	/// <summary>
	/// Writes iRatio and nTLVNum, then only the first nTLVNum entries, so the output length depends
	/// on the count.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(this.iRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt16(this.nTLVNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		
		// These checks run after nTLVNum has been written, so on an error the writer already holds
		// the 6 bytes of iRatio and nTLVNum.
		if (0 > this.nTLVNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (16 < this.nTLVNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// pack does not grow the array: a count of 3 with a 2-slot array returns
		// TDR_ERR_VAR_ARRAY_CONFLICT.
		if (this.astTLVInfo.Length < this.nTLVNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		

		// Each entry writes itself into the same writer using the clamped cutVer.
		for (int i1 = 0; i1 < this.nTLVNum; ++i1)
		{
		
	        iRet = this.astTLVInfo[i1].pack(ref  destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
		return iRet;
		}
		}

        return iRet;
	}

		/// <summary>
		/// 166726 is 6 bytes for iRatio and nTLVNum plus 166720, which divides into 10420 bytes for
		/// each of 16 slots.
		/// </summary>
		public UInt32 getMaxNetSize()
{
return 166726;
}	

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) 

{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf destBuf = new TdrReadBuf(ref buffer,size); 
		TdrError.ErrorType iRet = unpack(ref destBuf,cutVer);
		usedSize = destBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Reads iRatio and nTLVNum, validates the count, then reads exactly nTLVNum entries.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer) 
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		
		
		
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	    iRet = srcBuf.readInt32(ref iRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

			    iRet = srcBuf.readInt16(ref nTLVNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		// The range is checked on the value just read, before any entry is touched. A count of 17
		// fails with TDR_ERR_REFER_SURPASS_COUNT and leaves the array alone, though nTLVNum itself
		// keeps 17.
		if (0 > nTLVNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (16 < nTLVNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		
		// Grows the array only when it is shorter than the count; for example, 2 slots with
		// nTLVNum 5 become 5 new slots. With the constructor's 16 slots this branch is not taken,
		// and entries past nTLVNum keep their old contents.
		if (this.astTLVInfo.Length < nTLVNum)
		{
			this.astTLVInfo = new TSOTLVUNIT[nTLVNum];
			for (int i2 = 0; i2 < nTLVNum; ++i2)
			{
				this.astTLVInfo[i2] = new TSOTLVUNIT();
			}

		}
		
		// Entries are read in place into the existing objects, each consuming its own bytes from
		// the shared reader.
		for (int i1 = 0; i1 < nTLVNum; ++i1)
		{
		
	    iRet = this.astTLVInfo[i1].unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
		return iRet;
		}
		}

		return iRet;
	}

		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) 

{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf destBuf = new TdrReadBuf(ref buffer,size); 
		TdrError.ErrorType iRet = load(ref destBuf,cutVer);
		usedSize = destBuf.getUsedSize();
		return iRet;

	}
	
	/// <summary>
	/// After disableEndian, reads iRatio and nTLVNum and then all 16 entries regardless of nTLVNum,
	/// so load's input always carries every slot. nTLVNum is not range-checked here.
	/// </summary>
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer) 
	{
		srcBuf.disableEndian();

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		
		
		
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	    iRet = srcBuf.readInt32(ref iRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

			    iRet = srcBuf.readInt16(ref nTLVNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
							
		
		// Ensures 16 slots, replacing a shorter array with fresh entries before the fixed 16-entry
		// loop.
		if (this.astTLVInfo.Length < 16)
		{
			this.astTLVInfo = new TSOTLVUNIT[16];
			for (int i2 = 0; i2 < 16; ++i2)
			{
				this.astTLVInfo[i2] = new TSOTLVUNIT();
			}

		}
						for (int i1 = 0; i1 < 16; ++i1)
		{
	    iRet = this.astTLVInfo[i1].load(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
		return iRet;
		}
		}

		return iRet;
	}


		public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
	{
		TdrVisualBuf visualBuf = new TdrVisualBuf();
		TdrError.ErrorType iRet = visualize(ref visualBuf,indent,separator);
		buffer = visualBuf.getVisualBuf();
		return iRet;
	}
	/// <summary>
	/// Prints iRatio and nTLVNum, checks the count the same way unpack does, then prints each used
	/// entry with its index.
	/// </summary>
	public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iRatio]", "{0:d}", iRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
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
		
		
		for (int i3 = 0; i3 < nTLVNum; ++i3)
		{
			// Null slots among the first nTLVNum are skipped rather than printed.
			if (null == this.astTLVInfo[i3])
			{
				continue;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i3, true);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// A negative indent is passed down unchanged; otherwise nested entries are indented
			// one level deeper, so 2 becomes 3.
			if (0 > indent)
			{
				iRet = this.astTLVInfo[i3].visualize(ref destBuf, indent, separator);
			}
			else
			{
				iRet = this.astTLVInfo[i3].visualize(ref destBuf, indent + 1, separator);
			}
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		return iRet;
	}
		public TdrError.ErrorType getSizeInfo(Byte[] buffer, int size, ref UInt32 sizeInfo) 

{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size); 
		TdrError.ErrorType iRet = getSizeInfo(srcBuf,ref sizeInfo);
		return iRet;
	}

	/// <summary>
	/// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO on every call and leaves sizeInfo unchanged.
	/// </summary>
	public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)	
	{
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
}

	}
/// <summary>
/// Result notice with a fixed 24-byte layout: two Int16 fields, one Int32 and four DoubleRatio
/// values.
/// </summary>
public class TCMD_NOTIFY_DOUBLE_RESULT_SF : tsf4g_csharp_interface,IPackable,IUnpackable
{
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 1;
	
	/// <summary>
	/// Allocates the four-slot DoubleRatio array that pack, unpack, load and visualize index from 0
	/// to 3.
	/// </summary>
	public TCMD_NOTIFY_DOUBLE_RESULT_SF()
	{
this.DoubleRatio = new int[4];
	}
	
	 public Int16 nSeatID;
	 public Int16 nResult;
	 public Int32 iPublicRatio;
	 public Int32[] DoubleRatio;
	/// <summary>
	/// Sets nSeatID to -1 and the other scalars to 0; DoubleRatio is left as it is.
	/// </summary>
	public TdrError.ErrorType construct() 

{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
		
        this.nSeatID = -1;
				this.nResult = 0;
				this.iPublicRatio = 0;

		return iRet;
	}

	/// <summary>
	/// buffer and usedSize change only when the inner pack succeeds.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) 

{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size); 
		TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}		

		return iRet;
	}

	/// <summary>
	/// Writes nSeatID, nResult and iPublicRatio, then four DoubleRatio values, stopping at the
	/// first failed write.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt16(this.nSeatID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt16(this.nResult);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(this.iPublicRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		for (int i1 = 0; i1 < 4; ++i1)
		{
		iRet = destBuf.writeInt32(this.DoubleRatio[i1]);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
		return iRet;
		}
		}


        return iRet;
	}

	/// <summary>
	/// 2 + 2 + 4 + 4*4 = 24 bytes.
	/// </summary>
	public UInt32 getMaxNetSize()
{
return 24;
}	

	/// <summary>
	/// usedSize is set whether or not reading succeeds.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) 

{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf destBuf = new TdrReadBuf(ref buffer,size); 
		TdrError.ErrorType iRet = unpack(ref destBuf,cutVer);
		usedSize = destBuf.getUsedSize();
		return iRet;
	}


	/// <summary>
	/// Reads back in pack's order; a failed read leaves earlier fields updated.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer) 
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		
		
		
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	    iRet = srcBuf.readInt16(ref nSeatID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

			    iRet = srcBuf.readInt16(ref nResult);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

			    iRet = srcBuf.readInt32(ref iPublicRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

						for (int i1 = 0; i1 < 4; ++i1)
		{
	    iRet = srcBuf.readInt32(ref DoubleRatio[i1]);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
		return iRet;
		}
		}


		return iRet;
	}

	public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) 

{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf destBuf = new TdrReadBuf(ref buffer,size); 
		TdrError.ErrorType iRet = load(ref destBuf,cutVer);
		usedSize = destBuf.getUsedSize();
		return iRet;

	}
	
	/// <summary>
	/// Same reads as unpack, after disableEndian is called on the reader.
	/// </summary>
	public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer) 
	{
		srcBuf.disableEndian();

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;		
		
		
		if ((cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	    iRet = srcBuf.readInt16(ref nSeatID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

			    iRet = srcBuf.readInt16(ref nResult);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

			    iRet = srcBuf.readInt32(ref iPublicRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

						for (int i1 = 0; i1 < 4; ++i1)
		{
	    iRet = srcBuf.readInt32(ref DoubleRatio[i1]);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
		return iRet;
		}
		}


		return iRet;
	}


	public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
	{
		TdrVisualBuf visualBuf = new TdrVisualBuf();
		TdrError.ErrorType iRet = visualize(ref visualBuf,indent,separator);
		buffer = visualBuf.getVisualBuf();
		return iRet;
	}
	/// <summary>
	/// Prints the three scalars, then the DoubleRatio header, its four values and a closing
	/// separator.
	/// </summary>
	public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nSeatID]", "{0:d}", nSeatID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nResult]", "{0:d}", nResult);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
				
		iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iPublicRatio]", "{0:d}", iPublicRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
				
		iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[DoubleRatio]", 4);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		for (int i1 = 0; i1 < 4; ++i1)
		{
		iRet = destBuf.sprintf("{0:d}",this.DoubleRatio[i1]);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
		return iRet;
		}
		}
	        
		iRet = destBuf.sprintf("{0}",separator);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
				

		return iRet;
	}
	/// <summary>
	/// Builds a reader only to forward to the overload below.
	/// </summary>
	public TdrError.ErrorType getSizeInfo(Byte[] buffer, int size, ref UInt32 sizeInfo) 

{
		if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size); 
		TdrError.ErrorType iRet = getSizeInfo(srcBuf,ref sizeInfo);
		return iRet;
	}

	/// <summary>
	/// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO on every call and leaves sizeInfo unchanged.
	/// </summary>
	public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)	
	{
		return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
}

}
}
