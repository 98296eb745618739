/*
 * Holds one message record and moves it between an object, a binary stream and readable text,
 * using the field names as they stand. The constructor allocates every array at a fixed capacity,
 * and construct then zeroes the scalars and counts. pack, unpack and load all walk the fields in
 * one fixed order and stop at the first error code, so a field moved or retyped in one of them
 * must change in every one. Four arrays are paired with a count: pack, unpack and visualize handle
 * only that many leading entries, while load always handles the full capacity and ignores the
 * count. Nested CardInfo, OneType and TSOTLVUNIT elements are processed by calling the same-named
 * method on each element with the shared buffer and cutVer.
 */
namespace ZalnoMex
{
	/// <summary>
	/// Every method returns a TdrError.ErrorType and returns at the first result other than
	/// TDR_NO_ERROR. Fields and bytes already handled at that point stay as they are; nothing is
	/// rolled back.
	/// </summary>
	public class TCMD_NOTIFY_CURRENT_CARDINFO : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		/// <summary>
		/// Allocates each array at its maximum size: 4 and 4 sbytes, 45, 8 and 36 ints, 4 and 4
		/// CardInfo, 10 OneType and 16 TSOTLVUNIT. Because of this, the length checks in pack pass
		/// and unpack does not reallocate, unless an array has later been replaced from outside
		/// with a shorter one.
		/// </summary>
		public TCMD_NOTIFY_CURRENT_CARDINFO()
		{
			{
				this.szBOtherPlayerReady = new sbyte[4];
			}
			{
				this.m_playercards = new int[45];
			}
			{
				this.m_beneathcards = new int[8];
			}
			{
				this.m_scorecards = new int[36];
			}
			{
				// Each slot gets its own element object here, so construct, pack, unpack and load
				// can call methods on every slot without a null check. visualize does check for
				// null and skips such slots.
				this.astLastRoundCards = new CardInfo[4];
				for (int i0=0; i0< 4; i0++)
				{
					this.astLastRoundCards[i0] = new CardInfo();
				}
			}
			{
				this.astCurRoundCards = new CardInfo[4];
				for (int i0=0; i0< 4; i0++)
				{
					this.astCurRoundCards[i0] = new CardInfo();
				}
			}
			{
				this.astM_CurCardType = new OneType[10];
				for (int i0=0; i0< 10; i0++)
				{
					this.astM_CurCardType[i0] = new OneType();
				}
			}
			{
				this.szBShowQA = new sbyte[4];
			}
			{
				this.astTLVInfo = new TSOTLVUNIT[16];
				for (int i0=0; i0< 16; i0++)
				{
					this.astTLVInfo[i0] = new TSOTLVUNIT();
				}
			}
		}
		
		/// <summary>
		/// Sets the scalars and counts to zero and calls construct on every nested element,
		/// returning the first failing code it gets. The contents of the int and sbyte arrays are
		/// left as they are. With the counts at zero, pack skips the three int lists and all TLV
		/// units, but it still writes both 4-entry sbyte arrays in full with whatever values they
		/// hold.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			this.dwGame_status = 0;
			this.iNTimeLeft = 0;
			this.iM_playercardslenth = 0;
			this.iM_beneathcardslen = 0;
			this.iScorecardslen = 0;
			// The nested resets run in the same order as the fields are serialized: last round,
			// current round, the 10 types, then the 16 TLV units.
			for (int i0=0; i0< 4; i0++)
			{
				ret = this.astLastRoundCards[i0].construct();
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i0=0; i0< 4; i0++)
			{
				ret = this.astCurRoundCards[i0].construct();
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			this.iNNumofType = 0;
			for (int i0=0; i0< 10; i0++)
			{
				ret = this.astM_CurCardType[i0].construct();
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			this.iTrumpNumber = 0;
			this.iOtherTrumpNum = 0;
			this.iTrumpshape = 0;
			this.iOrdervalue = 0;
			this.iNOrderCardNum = 0;
			this.iNAntiRatio = 0;
			this.iNOnturnStatus = 0;
			this.chBHasAnti = 0;
			this.chBIsAntiBeneath = 0;
			this.iWhoisorder = 0;
			this.iWhoisonturn = 0;
			this.iWhoisbanker = 0;
			this.iWhoisfirst = 0;
			// A zero nTLVNum makes pack, unpack and visualize handle no TLV units. All 16 are
			// still reset in the loop below.
			this.nTLVNum = 0;
			for (int i0=0; i0< 16; i0++)
			{
				ret = this.astTLVInfo[i0].construct();
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Rejects a null or empty array, or a size larger than the array, with
		/// TDR_ERR_INVALID_BUFFER_PARAMETER. Otherwise it packs through a write buffer limited to
		/// size bytes. buffer and usedSize change only when packing succeeds; on any error both
		/// stay as the caller passed them.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (((buffer == null) 
						|| (buffer.GetLength(0) == 0)) 
						|| (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
			if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				// After success, buffer is taken from the write buffer's start pointer and
				// usedSize is the total number of bytes that buffer reports as written.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}
		
		/// <summary>
		/// Writes every field in declaration order. unpack reads the exact same sequence, so the
		/// two methods must stay in step.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			// A cutVer of 0, or one above CURRVERSION, is clamped to CURRVERSION. With both
			// version constants at 1, every accepted call goes on with cutVer 1, and that value is
			// what each nested pack receives.
			if ((cutVer == 0) 
						|| (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The first 16 bytes have a fixed size: dwGame_status (4), the four ready bytes (4),
			// iNTimeLeft (4) and the player-card count (4).
			ret = destBuf.writeUInt32(this.dwGame_status);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i0=0; i0< 4; i0++)
			{
				ret = destBuf.writeInt8(this.szBOtherPlayerReady[i0]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.writeInt32(this.iNTimeLeft);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The count is written before it is range-checked. A check failing below therefore
			// returns an error after those 4 bytes are already in the buffer.
			ret = destBuf.writeInt32(this.iM_playercardslenth);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The count must be between 0 and 45. The third check catches an array that was
			// swapped for a shorter one. Example: a count of 3 writes 4 + 3*4 = 16 bytes for this
			// list, and entries 3 to 44 are not sent.
			if (0 > this.iM_playercardslenth)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (45 < this.iM_playercardslenth)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.m_playercards.Length < this.iM_playercardslenth)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i0=0; i0< this.iM_playercardslenth; i0++)
			{
				ret = destBuf.writeInt32(this.m_playercards[i0]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// Same pattern as the player cards, with a capacity of 8. A count of 8 takes 4 + 32 =
			// 36 bytes.
			ret = destBuf.writeInt32(this.iM_beneathcardslen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 > this.iM_beneathcardslen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (8 < this.iM_beneathcardslen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.m_beneathcards.Length < this.iM_beneathcardslen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i0=0; i0< this.iM_beneathcardslen; i0++)
			{
				ret = destBuf.writeInt32(this.m_beneathcards[i0]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// Same pattern, with a capacity of 36. A count of 0 writes only the 4-byte count
			// itself.
			ret = destBuf.writeInt32(this.iScorecardslen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 > this.iScorecardslen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (36 < this.iScorecardslen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.m_scorecards.Length < this.iScorecardslen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i0=0; i0< this.iScorecardslen; i0++)
			{
				ret = destBuf.writeInt32(this.m_scorecards[i0]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// Both round-card arrays are written in full, 4 elements each, with no count field in
			// front.
			for (int i0=0; i0< 4; i0++)
			{
				ret = this.astLastRoundCards[i0].pack(ref destBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i0=0; i0< 4; i0++)
			{
				ret = this.astCurRoundCards[i0].pack(ref destBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// iNNumofType is written here but does not limit the loop below: all 10 OneType
			// elements are always packed.
			ret = destBuf.writeInt32(this.iNNumofType);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i0=0; i0< 10; i0++)
			{
				ret = this.astM_CurCardType[i0].pack(ref destBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// These eleven fields are plain 32-bit values written in a fixed order, with no range
			// checks.
			ret = destBuf.writeInt32(this.iTrumpNumber);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iOtherTrumpNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iTrumpshape);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iOrdervalue);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iNOrderCardNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iNAntiRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iNOnturnStatus);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// szBShowQA is always sent whole, one byte per entry, followed by the two single-byte
			// fields.
			for (int i0=0; i0< 4; i0++)
			{
				ret = destBuf.writeInt8(this.szBShowQA[i0]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.writeInt8(this.chBHasAnti);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt8(this.chBIsAntiBeneath);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iWhoisorder);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iWhoisonturn);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iWhoisbanker);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = destBuf.writeInt32(this.iWhoisfirst);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Unlike the other counts, the TLV count is written as a 16-bit value. It must be
			// between 0 and 16, and only the first nTLVNum units are packed.
			ret = destBuf.writeInt16(this.nTLVNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 > this.nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < this.nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.astTLVInfo.Length < this.nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i0=0; i0< this.nTLVNum; i0++)
			{
				ret = this.astTLVInfo[i0].pack(ref destBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Returns a fixed constant; it is not computed from the current counts or from the nested
		/// elements.
		/// </summary>
		public uint getMaxNetSize()
		{
			return 167632;
		}
		
		/// <summary>
		/// Performs the same buffer checks as the pack wrapper. Unlike pack, usedSize is set even
		/// when unpacking fails, so it shows how far reading got before the error.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (((buffer == null) 
						|| (buffer.GetLength(0) == 0)) 
						|| (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		
		/// <summary>
		/// Reads the stream that pack produces, straight into this object's fields. A failure
		/// partway leaves the earlier fields overwritten and the later ones holding their previous
		/// values.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			if ((cutVer == 0) 
						|| (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = srcBuf.readUInt32(ref this.dwGame_status);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i0=0; i0< 4; i0++)
			{
				ret = srcBuf.readInt8(ref this.szBOtherPlayerReady[i0]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = srcBuf.readInt32(ref this.iNTimeLeft);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iM_playercardslenth);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The count is stored before it is validated. When TDR_ERR_MINUS_REFER_VALUE or
			// TDR_ERR_REFER_SURPASS_COUNT is returned, the field already holds the rejected value.
			if (0 > this.iM_playercardslenth)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (45 < this.iM_playercardslenth)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// The array only grows, never shrinks, and only to exactly the count. With the
			// constructor's 45 slots, this branch runs only if the array was replaced. Entries at
			// and after the count keep their old contents.
			if (this.m_playercards.Length < this.iM_playercardslenth)
			{
				this.m_playercards = new int[this.iM_playercardslenth];
			}
			for (int i0=0; i0< this.iM_playercardslenth; i0++)
			{
				ret = srcBuf.readInt32(ref this.m_playercards[i0]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = srcBuf.readInt32(ref this.iM_beneathcardslen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 > this.iM_beneathcardslen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (8 < this.iM_beneathcardslen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Same handling as the player cards, with a limit of 8.
			if (this.m_beneathcards.Length < this.iM_beneathcardslen)
			{
				this.m_beneathcards = new int[this.iM_beneathcardslen];
			}
			for (int i0=0; i0< this.iM_beneathcardslen; i0++)
			{
				ret = srcBuf.readInt32(ref this.m_beneathcards[i0]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = srcBuf.readInt32(ref this.iScorecardslen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 > this.iScorecardslen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (36 < this.iScorecardslen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Same handling, with a limit of 36.
			if (this.m_scorecards.Length < this.iScorecardslen)
			{
				this.m_scorecards = new int[this.iScorecardslen];
			}
			for (int i0=0; i0< this.iScorecardslen; i0++)
			{
				ret = srcBuf.readInt32(ref this.m_scorecards[i0]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// Exactly 4 plus 4 CardInfo elements are read, matching pack, which writes them with
			// no count.
			for (int i0=0; i0< 4; i0++)
			{
				ret = this.astLastRoundCards[i0].unpack(ref srcBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i0=0; i0< 4; i0++)
			{
				ret = this.astCurRoundCards[i0].unpack(ref srcBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// As in pack, all 10 OneType elements are read whatever iNNumofType holds.
			ret = srcBuf.readInt32(ref this.iNNumofType);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i0=0; i0< 10; i0++)
			{
				ret = this.astM_CurCardType[i0].unpack(ref srcBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = srcBuf.readInt32(ref this.iTrumpNumber);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iOtherTrumpNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iTrumpshape);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iOrdervalue);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iNOrderCardNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iNAntiRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iNOnturnStatus);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i0=0; i0< 4; i0++)
			{
				ret = srcBuf.readInt8(ref this.szBShowQA[i0]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = srcBuf.readInt8(ref this.chBHasAnti);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt8(ref this.chBIsAntiBeneath);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iWhoisorder);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iWhoisonturn);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iWhoisbanker);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iWhoisfirst);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The TLV count is read as 16 bits and must be between 0 and 16 before any unit is
			// read.
			ret = srcBuf.readInt16(ref this.nTLVNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 > this.nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < this.nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// A TLV array that is too short is replaced by one of exactly nTLVNum new units, and
			// the old elements are dropped.
			if (this.astTLVInfo.Length < this.nTLVNum)
			{
				this.astTLVInfo = new TSOTLVUNIT[this.nTLVNum];
				for (int i0=0; i0< this.nTLVNum; i0++)
				{
					this.astTLVInfo[i0] = new TSOTLVUNIT();
				}
			}
			for (int i0=0; i0< this.nTLVNum; i0++)
			{
				ret = this.astTLVInfo[i0].unpack(ref srcBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Performs the same checks and the same usedSize handling as the unpack wrapper, but sends
		/// the work to the fixed-layout load.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (((buffer == null) 
						|| (buffer.GetLength(0) == 0)) 
						|| (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		
		/// <summary>
		/// Reads a fixed-size layout. Every array is read at full capacity; the counts are stored
		/// but never range-checked or used to limit reading. For the three int lists and the TLV
		/// units, the bytes read here therefore differ from what pack writes whenever a count is
		/// below its capacity.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
		{
			// disableEndian is called on the caller's reader before any field is read. Because
			// srcBuf is passed by ref and shared with the nested load calls, the setting covers
			// every field below and stays set on the reader after this method returns.
			srcBuf.disableEndian();
			
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			if ((cutVer == 0) 
						|| (CURRVERSION < cutVer))
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = srcBuf.readUInt32(ref this.dwGame_status);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i0=0; i0< 4; i0++)
			{
				ret = srcBuf.readInt8(ref this.szBOtherPlayerReady[i0]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = srcBuf.readInt32(ref this.iNTimeLeft);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iM_playercardslenth);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Example: this section always takes 4 + 45*4 = 184 bytes, whatever
			// iM_playercardslenth says, and all 45 entries are overwritten.
			if (this.m_playercards.Length < 45)
			{
				this.m_playercards = new int[45];
			}
			for (int i0=0; i0< 45; i0++)
			{
				ret = srcBuf.readInt32(ref this.m_playercards[i0]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = srcBuf.readInt32(ref this.iM_beneathcardslen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Always 8 entries here, so 4 + 32 = 36 bytes including the count.
			if (this.m_beneathcards.Length < 8)
			{
				this.m_beneathcards = new int[8];
			}
			for (int i0=0; i0< 8; i0++)
			{
				ret = srcBuf.readInt32(ref this.m_beneathcards[i0]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = srcBuf.readInt32(ref this.iScorecardslen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Always 36 entries, so 4 + 144 = 148 bytes including the count.
			if (this.m_scorecards.Length < 36)
			{
				this.m_scorecards = new int[36];
			}
			for (int i0=0; i0< 36; i0++)
			{
				ret = srcBuf.readInt32(ref this.m_scorecards[i0]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i0=0; i0< 4; i0++)
			{
				ret = this.astLastRoundCards[i0].load(ref srcBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i0=0; i0< 4; i0++)
			{
				ret = this.astCurRoundCards[i0].load(ref srcBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = srcBuf.readInt32(ref this.iNNumofType);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i0=0; i0< 10; i0++)
			{
				ret = this.astM_CurCardType[i0].load(ref srcBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = srcBuf.readInt32(ref this.iTrumpNumber);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iOtherTrumpNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iTrumpshape);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iOrdervalue);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iNOrderCardNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iNAntiRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iNOnturnStatus);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i0=0; i0< 4; i0++)
			{
				ret = srcBuf.readInt8(ref this.szBShowQA[i0]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = srcBuf.readInt8(ref this.chBHasAnti);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt8(ref this.chBIsAntiBeneath);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iWhoisorder);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iWhoisonturn);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iWhoisbanker);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt32(ref this.iWhoisfirst);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = srcBuf.readInt16(ref this.nTLVNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// All 16 TLV units are loaded regardless of nTLVNum. An array shorter than 16 is first
			// replaced by 16 new units.
			if (this.astTLVInfo.Length < 16)
			{
				this.astTLVInfo = new TSOTLVUNIT[16];
				for (int i0=0; i0< 16; i0++)
				{
					this.astTLVInfo[i0] = new TSOTLVUNIT();
				}
			}
			for (int i0=0; i0< 16; i0++)
			{
				ret = this.astTLVInfo[i0].load(ref srcBuf, cutVer);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}
		
		/// <summary>
		/// buffer receives the text gathered so far even when formatting fails partway, so after an
		/// error it may hold a partial dump.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{
			tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return ret;
		}
		
		/// <summary>
		/// Writes one labeled entry per field, in pack's order. The counted int arrays print only
		/// their first count entries, after the same range checks pack applies. Each listing of an
		/// array ends with the separator character.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwGame_status]", "{0:d}", new object[]{this.dwGame_status});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[szBOtherPlayerReady]", 4);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i0=0; i0< 4; i0++)
			{
				// sbyte values are printed as two-digit hex, and a negative byte appears in two's
				// complement: for example, -1 prints as 0xff.
				ret = destBuf.sprintf("0x{0:x2}", new object[]{this.szBOtherPlayerReady[i0]});
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.sprintf("{0}", new object[]{separator});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNTimeLeft]", "{0:d}", new object[]{this.iNTimeLeft});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iM_playercardslenth]", "{0:d}", new object[]{this.iM_playercardslenth});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// The count line is already written when a range check fails, so the partial text ends
			// with the rejected count.
			if (0 > this.iM_playercardslenth)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (45 < this.iM_playercardslenth)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[m_playercards]", this.iM_playercardslenth);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i0=0; i0< this.iM_playercardslenth; i0++)
			{
				ret = destBuf.sprintf("{0:d}", new object[]{this.m_playercards[i0]});
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.sprintf("{0}", new object[]{separator});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iM_beneathcardslen]", "{0:d}", new object[]{this.iM_beneathcardslen});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 > this.iM_beneathcardslen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (8 < this.iM_beneathcardslen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[m_beneathcards]", this.iM_beneathcardslen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i0=0; i0< this.iM_beneathcardslen; i0++)
			{
				ret = destBuf.sprintf("{0:d}", new object[]{this.m_beneathcards[i0]});
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.sprintf("{0}", new object[]{separator});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iScorecardslen]", "{0:d}", new object[]{this.iScorecardslen});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 > this.iScorecardslen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (36 < this.iScorecardslen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[m_scorecards]", this.iScorecardslen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i0=0; i0< this.iScorecardslen; i0++)
			{
				ret = destBuf.sprintf("{0:d}", new object[]{this.m_scorecards[i0]});
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.sprintf("{0}", new object[]{separator});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i0=0; i0< 4; i0++)
			{
				// Null slots are skipped without any entry, so the indices that do print can have
				// gaps.
				if (this.astLastRoundCards[i0] == null)
				{
					continue;
				}
				ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astLastRoundCards]", i0, true);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				// A negative indent is passed to nested elements unchanged; otherwise nested
				// elements print one level deeper.
				if (0 > indent)
				{
					ret = this.astLastRoundCards[i0].visualize(ref destBuf, indent, separator);
				}
				else
				{
					ret = this.astLastRoundCards[i0].visualize(ref destBuf, (indent + 1), separator);
				}
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i0=0; i0< 4; i0++)
			{
				if (this.astCurRoundCards[i0] == null)
				{
					continue;
				}
				ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astCurRoundCards]", i0, true);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				if (0 > indent)
				{
					ret = this.astCurRoundCards[i0].visualize(ref destBuf, indent, separator);
				}
				else
				{
					ret = this.astCurRoundCards[i0].visualize(ref destBuf, (indent + 1), separator);
				}
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNNumofType]", "{0:d}", new object[]{this.iNNumofType});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// All 10 OneType elements print, not just iNNumofType of them.
			for (int i0=0; i0< 10; i0++)
			{
				if (this.astM_CurCardType[i0] == null)
				{
					continue;
				}
				ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astM_CurCardType]", i0, true);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				if (0 > indent)
				{
					ret = this.astM_CurCardType[i0].visualize(ref destBuf, indent, separator);
				}
				else
				{
					ret = this.astM_CurCardType[i0].visualize(ref destBuf, (indent + 1), separator);
				}
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTrumpNumber]", "{0:d}", new object[]{this.iTrumpNumber});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iOtherTrumpNum]", "{0:d}", new object[]{this.iOtherTrumpNum});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTrumpshape]", "{0:d}", new object[]{this.iTrumpshape});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iOrdervalue]", "{0:d}", new object[]{this.iOrdervalue});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNOrderCardNum]", "{0:d}", new object[]{this.iNOrderCardNum});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNAntiRatio]", "{0:d}", new object[]{this.iNAntiRatio});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNOnturnStatus]", "{0:d}", new object[]{this.iNOnturnStatus});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[szBShowQA]", 4);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i0=0; i0< 4; i0++)
			{
				ret = destBuf.sprintf("0x{0:x2}", new object[]{this.szBShowQA[i0]});
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.sprintf("{0}", new object[]{separator});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Both single-byte fields use the same two-digit hex format as the sbyte arrays.
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBHasAnti]", "0x{0:x2}", new object[]{this.chBHasAnti});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBIsAntiBeneath]", "0x{0:x2}", new object[]{this.chBIsAntiBeneath});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhoisorder]", "{0:d}", new object[]{this.iWhoisorder});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhoisonturn]", "{0:d}", new object[]{this.iWhoisonturn});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhoisbanker]", "{0:d}", new object[]{this.iWhoisbanker});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhoisfirst]", "{0:d}", new object[]{this.iWhoisfirst});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[]{this.nTLVNum});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Only the first nTLVNum units are printed, after the same 0 to 16 check used by pack.
			if (0 > this.nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (16 < this.nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			for (int i0=0; i0< this.nTLVNum; i0++)
			{
				if (this.astTLVInfo[i0] == null)
				{
					continue;
				}
				ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i0, true);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				if (0 > indent)
				{
					ret = this.astTLVInfo[i0].visualize(ref destBuf, indent, separator);
				}
				else
				{
					ret = this.astTLVInfo[i0].visualize(ref destBuf, (indent + 1), separator);
				}
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}
		
		/// <summary>
		/// After the usual buffer checks it hands off to the overload below. The result is
		/// therefore either TDR_ERR_INVALID_BUFFER_PARAMETER or that overload's code, and sizeInfo
		/// is never written.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			if (((buffer == null) 
						|| (buffer.GetLength(0) == 0)) 
						|| (size > buffer.GetLength(0)))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.getSizeInfo(srcBuf, ref sizeInfo);
			return ret;
		}
		
		/// <summary>
		/// Always returns TDR_ERR_HAVE_NOT_SET_SIZEINFO without reading srcBuf or changing
		/// sizeInfo.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
		
		/// <summary>
		/// Both version bounds are 1, so the cutVer clamping in pack, unpack and load always
		/// settles on 1.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		
		public static readonly uint CURRVERSION = 1;
		
		public uint dwGame_status;
		
		/// <summary>
		/// Four bytes, always serialized and printed in full, in hex.
		/// </summary>
		public sbyte[] szBOtherPlayerReady;
		
		public int iNTimeLeft;
		
		/// <summary>
		/// Number of valid leading entries in m_playercards. pack, unpack and visualize require it
		/// to be between 0 and 45; load stores it without checking.
		/// </summary>
		public int iM_playercardslenth;
		
		/// <summary>
		/// Starts with 45 slots. unpack replaces it with an array exactly iM_playercardslenth long
		/// only if the current one is shorter.
		/// </summary>
		public int[] m_playercards;
		
		/// <summary>
		/// Count for m_beneathcards, between 0 and 8 for pack, unpack and visualize.
		/// </summary>
		public int iM_beneathcardslen;
		
		public int[] m_beneathcards;
		
		/// <summary>
		/// Count for m_scorecards, between 0 and 36 for pack, unpack and visualize.
		/// </summary>
		public int iScorecardslen;
		
		public int[] m_scorecards;
		
		public CardInfo[] astLastRoundCards;
		
		public CardInfo[] astCurRoundCards;
		
		/// <summary>
		/// Serialized between the current-round cards and astM_CurCardType, but nothing here uses
		/// it to limit those 10 elements.
		/// </summary>
		public int iNNumofType;
		
		public OneType[] astM_CurCardType;
		
		public int iTrumpNumber;

		public int iOtherTrumpNum;
		
		public int iTrumpshape;
		
		public int iOrdervalue;
		
		public int iNOrderCardNum;
		
		public int iNAntiRatio;
		
		public int iNOnturnStatus;
		
		/// <summary>
		/// Four bytes, like szBOtherPlayerReady: always sent whole and printed in hex.
		/// </summary>
		public sbyte[] szBShowQA;
		
		public sbyte chBHasAnti;
		
		public sbyte chBIsAntiBeneath;
		
		public int iWhoisorder;
		
		public int iWhoisonturn;
		
		public int iWhoisbanker;
		
		public int iWhoisfirst;

		/// <summary>
		/// A short rather than an int, so it takes 2 bytes in the stream; valid range is 0 to 16.
		/// </summary>
		public short nTLVNum;
		
		/// <summary>
		/// 16 slots from the constructor. pack, unpack and visualize use the first nTLVNum units;
		/// load uses all 16.
		/// </summary>
		public TSOTLVUNIT[] astTLVInfo;
	}
}
