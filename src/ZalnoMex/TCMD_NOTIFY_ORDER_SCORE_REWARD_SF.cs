/*
 * Serializes and deserializes one message record of four scalar fields, a four-int array and up to
 * 16 TSOTLVUNIT entries, through the TDR buffer classes. Each byte-array entry point checks the
 * buffer, wraps it in a TdrWriteBuf or TdrReadBuf and calls the matching stream overload. That
 * overload writes or reads the fields in declaration order and stops at the first error code.
 * pack, unpack and visualize handle only the first nTLVNum units, while load always reads 16 of
 * them.
 */
namespace ZalnoMex
{
	using tsf4g_tdr_csharp;

	public class TCMD_NOTIFY_ORDER_SCORE_REWARD_SF: tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public short nOrderScore;
		public short nReceiver;
		public int iEachReward;
		public int iTotalReward;
		public int[] AfterDoner;
		/// <summary>
		/// Sets how many leading astTLVInfo entries pack, unpack and visualize process; all three
		/// reject values below 0 or above 16.
		/// </summary>
		public short nTLVNum;
		/// <summary>
		/// The constructor fills all 16 slots so unpack and load can decode into existing objects
		/// without allocating.
		/// </summary>
		public TSOTLVUNIT[] astTLVInfo;
		public TCMD_NOTIFY_ORDER_SCORE_REWARD_SF()
		{
			AfterDoner = new int[4];
			astTLVInfo = new TSOTLVUNIT[16];
			for( int i=0; i<16; ++i )
			{
				astTLVInfo[i] = new TSOTLVUNIT();
			}
		}
		
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Resets the scalar fields and the count to zero, then resets each of the 16 units,
		/// returning the first unit error it meets.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			nOrderScore = 0;
			nReceiver = 0;
			iEachReward = 0;
			iTotalReward = 0;
			nTLVNum = 0;
			for( int i=0; i<16; ++i )
			{
				iRet = astTLVInfo[i].construct();
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			// A size larger than the array is rejected here before any buffer object is built.
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				// buffer and usedSize are updated only on success, so a failed pack leaves the
				// caller's usedSize unchanged.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		/// <summary>
		/// The layout is nOrderScore and nReceiver (2 bytes each), iEachReward and iTotalReward (4
		/// each), four ints of AfterDoner (16) and nTLVNum (2), so 30 bytes precede the units; with
		/// nTLVNum = 3, the three packed units follow those 30 bytes.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			//merge the cut version if needed
			if ((cutVer == 0) || (cutVer > CURRVERSION))
			{
				// For example, cutVer 0 or 7 becomes 1, and every unit is then packed with that
				// merged value.
				cutVer = CURRVERSION;
			}
			//Check version info
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = destBuf.writeInt16(this.nOrderScore);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeInt16(this.nReceiver);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(this.iEachReward);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(this.iTotalReward);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			for (int i=0; i<4; ++i)
			{
				iRet = destBuf.writeInt32(this.AfterDoner[i]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			// The count is written before the checks below, so a rejected count returns an error
			// after 30 bytes are already in destBuf.
			iRet = destBuf.writeInt16(this.nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if( 0 > this.nTLVNum )
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if( 16 < this.nTLVNum )
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// This guards against astTLVInfo being replaced by an array shorter than the count,
			// which would otherwise cause an index error in the loop.
			if( astTLVInfo.Length < this.nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i=0; i<this.nTLVNum; ++i)
			{
				iRet = astTLVInfo[i].pack(ref destBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			return iRet;
		}


		public uint getMaxNetSize()
		{
			return 166750;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			// usedSize is set even when unpack fails, telling the caller how far reading got
			// before the error.
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			//merge the cut version if needed
			if ((cutVer == 0) || (cutVer > CURRVERSION))
			{
				cutVer = CURRVERSION;
			}
			//Check version info
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt16(ref this.nOrderScore);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt16(ref this.nReceiver);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref this.iEachReward);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref this.iTotalReward);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			for (int i=0; i<4; ++i)
			{
				iRet = srcBuf.readInt32(ref this.AfterDoner[i]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			// The count read here decides how many units follow in the stream, so it is validated
			// before any unit is read.
			iRet = srcBuf.readInt16(ref this.nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if( 0 > this.nTLVNum )
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if( 16 < this.nTLVNum )
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Only an externally shortened array triggers this, and it then grows to exactly
			// nTLVNum slots, for example 5 for a count of 5.
			if( astTLVInfo.Length < this.nTLVNum )
			{
				astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for( int i=0; i<this.nTLVNum; ++i )
				{
					astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			// Slots past nTLVNum keep whatever they held before, because only the counted units
			// are overwritten.
			for (int i=0; i<this.nTLVNum; ++i)
			{
				iRet = astTLVInfo[i].unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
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
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public  TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			// Turns off the read buffer's endian handling before any field is read, unlike unpack,
			// which leaves the buffer as it was given.
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			//merge the cut version if needed
			if ((cutVer == 0) || (cutVer > CURRVERSION))
			{
				cutVer = CURRVERSION;
			}
			//Check version info
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			iRet = srcBuf.readInt16(ref this.nOrderScore);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt16(ref this.nReceiver);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref this.iEachReward);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref this.iTotalReward);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			for (int i=0; i<4; ++i)
			{
				iRet = srcBuf.readInt32(ref this.AfterDoner[i]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			// Here the count is stored without the range checks used in unpack.
			iRet = srcBuf.readInt16(ref this.nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if( astTLVInfo.Length < 16)
			{
				astTLVInfo = new TSOTLVUNIT[16];
				for( int i=0; i<16; ++i )
				{
					astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			// Every one of the 16 slots is loaded whatever nTLVNum holds, so the input must
			// contain all 16 units.
			for (int i=0; i<16; ++i)
			{
				iRet = astTLVInfo[i].load(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			return iRet;
		}

		public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf();
			TdrError.ErrorType iRet = this.visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return iRet;
		}

		public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nOrderScore]", "{0:d}", this.nOrderScore);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nReceiver]", "{0:d}", this.nReceiver);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iEachReward]", "{0:d}", this.iEachReward);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTotalReward]", "{0:d}", this.iTotalReward);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			// Prints the array label, then the four values through sprintf, then a single
			// separator to end the array line.
			iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[AfterDoner]", 4);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			for (int i=0; i<4; ++i)
			{
				iRet = destBuf.sprintf("{0:d}", this.AfterDoner[i]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			iRet = destBuf.sprintf("{0}", separator);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", this.nTLVNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			if( 0 > this.nTLVNum )
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if( 16 < this.nTLVNum )
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			for( int i=0; i<this.nTLVNum; ++i )
			{
				// Null slots are skipped without output, so the printed index can jump, for
				// example from 0 to 2.
				if( this.astTLVInfo[i] == null )
				{
					continue;
				}
				iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
				// A negative indent is passed through unchanged; otherwise each nested unit is
				// indented one level deeper than this record.
				if (0 > indent)
				{
					iRet = this.astTLVInfo[i].visualize(ref destBuf, indent, separator);
				}
				else
				{
					iRet = this.astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
				}
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			return iRet;
		}
		
		public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.getSizeInfo(srcBuf, ref sizeInfo);
			
			return iRet;
		}
		
		/// <summary>
		/// Returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading from srcBuf, so callers of either
		/// overload get no size value.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
	}
}
