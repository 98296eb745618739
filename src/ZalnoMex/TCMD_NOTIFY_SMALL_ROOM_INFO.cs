/*
 * Converts one room-notification record between its in-memory fields, a binary buffer and readable
 * text. The record holds eight scalar fields, then three arrays, each preceded on the wire by a
 * 16-bit count: round records (up to 32), player infos (up to 16) and TLV units (up to 16). pack
 * and unpack walk the fields in the same fixed order and move only the first count elements of
 * each array. load reads the same scalars but then reads every slot of each array whatever its
 * count, after calling disableEndian on the buffer. The byte-array overloads wrap the array in a
 * TdrWriteBuf or TdrReadBuf and delegate to the buffer overloads, which do the work.
 */
namespace ZalnoMex
{
	using tsf4g_tdr_csharp;
	public class TCMD_NOTIFY_SMALL_ROOM_INFO : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// Fills each array to its full capacity with fresh elements, so construct, pack and load
		/// can index any slot up to 32 or 16 without first allocating.
		/// </summary>
		public TCMD_NOTIFY_SMALL_ROOM_INFO()
		{
			this.astRoundRecord = new TSmallRoundRecord[32];
			{
				for (int i = 0;i < 32; i++)
				{
					this.astRoundRecord[i] = new TSmallRoundRecord();
				}
			}
			
			this.astPlayerInfo = new TPrivateRoomPlayerInfo[16];
			{
				for (int i = 0;i < 16; i++)
				{
					this.astPlayerInfo[i] = new TPrivateRoomPlayerInfo();
				}
			}
			
			this.astTLVInfo = new TSOTLVUNIT[16];
			{
				for (int i = 0;i < 16; i++)
				{
					this.astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			
		}
		
		/// <summary>
		/// With BASEVERSION and CURRVERSION both 1, the clamp in pack, unpack and load turns a
		/// cutVer of 0, 1 or 5 into 1, so the TDR_ERR_CUTVER_TOO_SMALL check passes.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Zeroes every scalar and count, and calls construct on all 32 or 16 slots of each array,
		/// not just the counted ones. It returns the first failing element's error at once, so
		/// fields reset earlier stay reset and later arrays are left as they were.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			this.dwCurOwner = 0;
			
			this.iLeftSecond = 0;
			
			this.chPlayMode = 0;
			
			this.chIsCross = 0;
			
			this.chRandomStart = 0;
			
			this.chMaxRound = 0;
			
			this.nMaxScore = 0;
			
			this.nRoundNum = 0;
			
			{
				// This loop assumes astRoundRecord still has at least 32 non-null slots, as the
				// constructor leaves it; an array assigned from outside with fewer would fail
				// here.
				for (int i = 0;i < 32; i++)
				{
					ret = this.astRoundRecord[i].construct();
					if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
					    return ret;
					}
				}
			}
			
			this.nPlayerNum = 0;
			
			{
				for (int i = 0;i < 16; i++)
				{
					ret = this.astPlayerInfo[i].construct();
					if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
					    return ret;
					}
				}
			}
			
			this.nTLVNum = 0;
			
			{
				for (int i = 0;i < 16; i++)
				{
					ret = this.astTLVInfo[i].construct();
					if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					{
					    return ret;
					}
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Refuses a null or empty buffer, or a size larger than the buffer. Only on success are
		/// buffer replaced by the write buffer's start and usedSize set to the bytes written; on
		/// failure usedSize keeps its old value.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf trb = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType ret = pack(ref trb, cutVer);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = trb.getBeginPtr();
				usedSize = trb.getUsedSize();
			}

			return ret;
		}
		
		/// <summary>
		/// Writes the scalars, then each count followed by that many elements, stopping at the
		/// first error. Each count is written before it is checked, so a failed call leaves a
		/// partial record in destBuf, ending with the bad count.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			// Normalises the requested version: 0 or anything above CURRVERSION means the current
			// version, and that value is handed down to every nested element.
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			ret = destBuf.writeUInt32(this.dwCurOwner);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt32(this.iLeftSecond);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt8(this.chPlayMode);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt8(this.chIsCross);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt8(this.chRandomStart);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt8(this.chMaxRound);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt16(this.nMaxScore);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt16(this.nRoundNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			// The count must lie in 0..32 and must not exceed the array's real length. The length
			// check catches a shorter array assigned to the public field; without it the loop
			// below would throw instead of returning an error code.
			if (0 > this.nRoundNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if (32 < this.nRoundNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			if (this.astRoundRecord.Length < this.nRoundNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			
			// Only the first nRoundNum records go on the wire; slots beyond the count are never
			// written.
			for (int i = 0;i < this.nRoundNum; i++)
			{
				ret = this.astRoundRecord[i].pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			// The player count follows the last round record directly and uses the same checks,
			// with a limit of 16.
			ret = destBuf.writeInt16(this.nPlayerNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			if (0 > this.nPlayerNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if (16 < this.nPlayerNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			if (this.astPlayerInfo.Length < this.nPlayerNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			
			for (int i = 0;i < this.nPlayerNum; i++)
			{
				ret = this.astPlayerInfo[i].pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			// The TLV count comes last and is limited to 16, like the player count.
			ret = destBuf.writeInt16(this.nTLVNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			if (0 > this.nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if (16 < this.nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			if (this.astTLVInfo.Length < this.nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			
			for (int i = 0;i < this.nTLVNum; i++)
			{
				ret = this.astTLVInfo[i].pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			return ret;
		}

		public uint getMaxNetSize()
		{
			return 174324;
		}

		/// <summary>
		/// Unlike pack, usedSize is set even when unpack fails, so it shows how far reading got
		/// before the error.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf trb = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = unpack(ref trb, cutVer);

			usedSize = trb.getUsedSize();

			return ret;
		}
		
		/// <summary>
		/// Mirrors pack field by field. Each count is range-checked after it is stored, so a
		/// failing call leaves the bad count in the field. Arrays are grown when too short but
		/// never shrunk, so slots past the count keep whatever they held before.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{			
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			ret = srcBuf.readUInt32(ref this.dwCurOwner);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref this.iLeftSecond);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt8(ref this.chPlayMode);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt8(ref this.chIsCross);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt8(ref this.chRandomStart);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt8(ref this.chMaxRound);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt16(ref this.nMaxScore);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt16(ref this.nRoundNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			if (0 > this.nRoundNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if (32 < this.nRoundNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			// Reallocation happens only if the array was replaced by a shorter one. For example,
			// with a 10-slot array and nRoundNum 20, a new 20-slot array of fresh records replaces
			// it before the 20 are read.
			if (this.astRoundRecord.Length < this.nRoundNum)
			{
				this.astRoundRecord = new TSmallRoundRecord[this.nRoundNum];
				for (int i = 0; i < this.nRoundNum; i++)
				{
					this.astRoundRecord[i] = new TSmallRoundRecord();
				}
			}
			
			for (int i = 0;i < this.nRoundNum; i++)
			{
				ret = this.astRoundRecord[i].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			// Player entries follow the round records directly, so a wrong round count shifts
			// every later field.
			ret = srcBuf.readInt16(ref this.nPlayerNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			if (0 > this.nPlayerNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if (16 < this.nPlayerNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			if (this.astPlayerInfo.Length < this.nPlayerNum)
			{
				this.astPlayerInfo = new TPrivateRoomPlayerInfo[this.nPlayerNum];
				for (int i = 0; i < this.nPlayerNum; i++)
				{
					this.astPlayerInfo[i] = new TPrivateRoomPlayerInfo();
				}
			}
			
			for (int i = 0;i < this.nPlayerNum; i++)
			{
				ret = this.astPlayerInfo[i].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			ret = srcBuf.readInt16(ref this.nTLVNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			if (0 > this.nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if (16 < this.nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			// Same grow-only rule as the other two arrays, limited to 16.
			if (this.astTLVInfo.Length < this.nTLVNum)
			{
				this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
				for (int i = 0; i < this.nTLVNum; i++)
				{
					this.astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			
			for (int i = 0;i < this.nTLVNum; i++)
			{
				ret = this.astTLVInfo[i].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			return ret;
		}
		
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf trb = new TdrReadBuf(ref buffer, size);
			
			TdrError.ErrorType ret = load(ref trb, cutVer);
			
			usedSize = trb.getUsedSize();
			
			return ret;
		}
		
		/// <summary>
		/// Reads the layout in which every array slot is present: after each count it loads all 32
		/// or 16 slots, whatever the count. The counts are stored as read and are not range-checked
		/// here, so callers must check them before relying on them. disableEndian is called before
		/// anything is read, including the cutVer check.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			if ((0 == cutVer) || (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			ret = srcBuf.readUInt32(ref this.dwCurOwner);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref this.iLeftSecond);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt8(ref this.chPlayMode);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt8(ref this.chIsCross);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt8(ref this.chRandomStart);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt8(ref this.chMaxRound);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt16(ref this.nMaxScore);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt16(ref this.nRoundNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			// Makes sure 32 slots exist before the fixed-length read, since this layout always
			// carries 32 records.
			if (this.astRoundRecord.Length < 32)
			{
				this.astRoundRecord = new TSmallRoundRecord[32];
				for (int i = 0; i < 32; i++)
				{
					this.astRoundRecord[i] = new TSmallRoundRecord();
				}
			}
			
			for (int i = 0; i < 32; i++)
			{
				ret = this.astRoundRecord[i].load(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			ret = srcBuf.readInt16(ref this.nPlayerNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			// Same guarantee for the 16 player slots that follow the player count.
			if (this.astPlayerInfo.Length < 16)
			{
				this.astPlayerInfo = new TPrivateRoomPlayerInfo[16];
				for (int i = 0; i < 16; i++)
				{
					this.astPlayerInfo[i] = new TPrivateRoomPlayerInfo();
				}
			}
			
			for (int i = 0; i < 16; i++)
			{
				ret = this.astPlayerInfo[i].load(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			ret = srcBuf.readInt16(ref this.nTLVNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			// Same guarantee for the 16 TLV slots that end the record.
			if (this.astTLVInfo.Length < 16)
			{
				this.astTLVInfo = new TSOTLVUNIT[16];
				for (int i = 0; i < 16; i++)
				{
					this.astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			
			for (int i = 0; i < 16; i++)
			{
				ret = this.astTLVInfo[i].load(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Renders into a fresh TdrVisualBuf and hands back its text even when rendering stopped
		/// early, so a partial dump is still returned alongside the error.
		/// </summary>
		public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{
		    TdrVisualBuf tvb = new TdrVisualBuf();
		    TdrError.ErrorType ret = visualize(ref tvb, indent, separator);
		    buffer = tvb.getVisualBuf();
		    return ret;
		}
		
		/// <summary>
		/// Prints each scalar as a labelled line, then each counted array as an indexed header
		/// followed by the element's own output. Counts get the same range checks as in pack, but
		/// not the array-length check, so the array must hold at least count slots.
		/// </summary>
		public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
		{
			
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwCurOwner]", "{0:d}", this.dwCurOwner);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iLeftSecond]", "{0:d}", this.iLeftSecond);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			// The four sbyte fields are shown as two hex digits, such as 0x05, while the wider
			// integers are shown in decimal.
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chPlayMode]", "0x{0:x2}", this.chPlayMode);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chIsCross]", "0x{0:x2}", this.chIsCross);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chRandomStart]", "0x{0:x2}", this.chRandomStart);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chMaxRound]", "0x{0:x2}", this.chMaxRound);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nMaxScore]", "{0:d}", this.nMaxScore);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nRoundNum]", "{0:d}", this.nRoundNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			if (0 > this.nRoundNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if (32 < this.nRoundNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			for (int i = 0;i < this.nRoundNum; i++)
			{
				// Null slots inside the counted range are skipped without a header, so printed
				// indices can have gaps.
				if(null == this.astRoundRecord[i])
				{
					continue;
				}
				
				ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astRoundRecord]", i, true);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
				
				// A negative indent is passed to nested elements unchanged; a non-negative one is
				// increased by one so that nested fields are indented below their header.
				if (0 > indent)
				{
					ret = this.astRoundRecord[i].visualize(ref destBuf, indent, separator);
				}
				else
				{
					ret = this.astRoundRecord[i].visualize(ref destBuf, indent + 1, separator);
				}

				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nPlayerNum]", "{0:d}", this.nPlayerNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			if (0 > this.nPlayerNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if (16 < this.nPlayerNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			for (int i = 0;i < this.nPlayerNum; i++)
			{
				if(null == this.astPlayerInfo[i])
				{
					continue;
				}
				
				ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astPlayerInfo]", i, true);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
				
				if (0 > indent)
				{
					ret = this.astPlayerInfo[i].visualize(ref destBuf, indent, separator);
				}
				else
				{
					ret = this.astPlayerInfo[i].visualize(ref destBuf, indent + 1, separator);
				}

				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", this.nTLVNum);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			if (0 > this.nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if (16 < this.nTLVNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			for (int i = 0;i < this.nTLVNum; i++)
			{
				if(null == this.astTLVInfo[i])
				{
					continue;
				}
				
				ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
				
				if (0 > indent)
				{
					ret = this.astTLVInfo[i].visualize(ref destBuf, indent, separator);
				}
				else
				{
					ret = this.astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
				}

				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Validates the buffer in the same way as pack and unpack before delegating.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf trb = new TdrReadBuf(ref buffer, size);

			return getSizeInfo(trb, ref sizeInfo);
		}

		/// <summary>
		/// Ignores the buffer and always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;		
		}
		
		/// <summary>
		/// Written as an unsigned 32-bit value, and first in the wire order.
		/// </summary>
		public uint dwCurOwner;

		/// <summary>
		/// Signed 32-bit value, written directly after dwCurOwner.
		/// </summary>
		public int iLeftSecond;

		/// <summary>
		/// chPlayMode, chIsCross, chRandomStart and chMaxRound are each one signed byte on the
		/// wire, in that order.
		/// </summary>
		public sbyte chPlayMode;

		public sbyte chIsCross;

		public sbyte chRandomStart;

		public sbyte chMaxRound;

		/// <summary>
		/// nMaxScore is a 16-bit value written just before the first count.
		/// </summary>
		public short nMaxScore;

		/// <summary>
		/// Number of leading valid entries in astRoundRecord. pack, unpack and visualize require
		/// 0..32; load stores it unchecked.
		/// </summary>
		public short nRoundNum;

		/// <summary>
		/// Capacity is kept at least 32 by the constructor and load; unpack only ensures it covers
		/// nRoundNum.
		/// </summary>
		public TSmallRoundRecord[] astRoundRecord;

		/// <summary>
		/// Number of leading valid entries in astPlayerInfo, limited to 0..16 by pack, unpack and
		/// visualize.
		/// </summary>
		public short nPlayerNum;

		public TPrivateRoomPlayerInfo[] astPlayerInfo;

		/// <summary>
		/// Number of leading valid entries in astTLVInfo, limited to 0..16 by pack, unpack and
		/// visualize.
		/// </summary>
		public short nTLVNum;

		public TSOTLVUNIT[] astTLVInfo;

	}
}
