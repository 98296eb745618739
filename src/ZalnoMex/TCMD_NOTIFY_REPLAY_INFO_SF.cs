/*
 * Serializes one fixed-layout game-state record through the tsf4g TDR buffer classes, converting
 * it to and from bytes and to readable text. The constructor allocates every array at its maximum
 * capacity, and construct resets the scalar fields and the nested records. pack and unpack walk
 * the fields in one fixed order; three length fields decide how many entries of PlayerCards,
 * BeneathCards and astTLVInfo go on the wire. load reads the same field order but always reads
 * full-capacity arrays whatever those lengths hold. Each buffer-taking overload checks its
 * arguments, wraps the byte array in a read, write or text buffer, and delegates to the overload
 * that takes that buffer.
 */
using System;
namespace ZalnoMex
{
/// <summary>
/// Every operation returns a TdrError.ErrorType instead of throwing, and stops at the first step
/// that does not return TDR_NO_ERROR. Fields already read or written before that point stay
/// changed.
/// </summary>
public class TCMD_NOTIFY_REPLAY_INFO_SF : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
		public UInt32	dwGame_status;
		public Int32	iTotalSecond;
		public Int32	iLeftSecond;
		public Int16	nTrustTotalSecond;
		public SByte	chIsTestRoom;
		public Int32	iTicketCost;
		/// <summary>
		/// Always exactly 4 signed bytes; pack, unpack and load each move all 4 entries with no
		/// length field.
		/// </summary>
		public SByte[]	szUserOffine;
		public Int32	iBanker;
		public Int32	iFriend;
		public Int32	iSetFriendCard;
		public Int32	iOnTurn;
		public Int32	iFirstTurn;
		public Int32	iMaxPlayer;
		public Int32	iTrumpCard;
		public Int32	iOrderScore;
		public Int32	iOrderRatio;
		public Int16	nOrderScoreDouble;
		public Int16	nOrderScoreQuad;
		public Int32	iNonBankerTotalScore;
		/// <summary>
		/// Always 4 values, moved in full by every serialization path.
		/// </summary>
		public Int32[]	PlayerScore;
		/// <summary>
		/// Count of PlayerCards entries in use. pack, unpack and visualize accept only 0 to 32 and
		/// move just that many entries; load reads this value but ignores it for the element count.
		/// </summary>
		public Int32	iPlayerCardsLen;
		public Int32[]	PlayerCards;
		/// <summary>
		/// Count of BeneathCards entries in use, limited to 0 to 8 in the same way as
		/// iPlayerCardsLen.
		/// </summary>
		public Int32	iBeneathCardsLen;
		public Int32[]	BeneathCards;
		/// <summary>
		/// Both round arrays hold 4 nested records each and are always serialized in full, with no
		/// count field.
		/// </summary>
		public CardInfo[]	astLastRoundCards;
		public CardInfo[]	astCurRoundCards;
		/// <summary>
		/// Count of astTLVInfo entries in use, 0 to 16. It is an Int16, so its range check compares
		/// against a 16-bit value.
		/// </summary>
		public Int16	nTLVNum;
		public TSOTLVUNIT[]	astTLVInfo;

		/// <summary>
		/// Sizes each array to the largest count the serializers accept and fills the nested-record
		/// arrays with instances. That way construct, pack and load can call into every element
		/// without null checks.
		/// </summary>
		public TCMD_NOTIFY_REPLAY_INFO_SF ()
		{
			szUserOffine = new SByte[4];

			PlayerScore = new Int32[4];

			PlayerCards = new Int32[32];

			BeneathCards = new Int32[8];

			astLastRoundCards = new CardInfo[4];
			for (int i = 0; i < 4; i++)
			{
				astLastRoundCards[i] = new CardInfo();
			}

			astCurRoundCards = new CardInfo[4];
			for (int i = 0; i < 4; i++)
			{
				astCurRoundCards[i] = new CardInfo();
			}

			astTLVInfo = new TSOTLVUNIT[16];
			for (int i = 0; i < 16; i++)
			{
				astTLVInfo[i] = new TSOTLVUNIT();
			}
		}

		/// <summary>
		/// BASEVERSION and CURRVERSION are both 1, so every cutVer an operation passes on to the
		/// nested records is 1 after clamping.
		/// </summary>
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 1;
		/// <summary>
		/// Sets the scalar fields and the length fields to zero, then calls construct on every
		/// nested record, returning the first error they report. The contents of szUserOffine,
		/// PlayerScore, PlayerCards and BeneathCards are not touched; they keep whatever values
		/// they held before.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			dwGame_status = 0;
			iTotalSecond = 0;
			iLeftSecond = 0;
			nTrustTotalSecond = 0;
			chIsTestRoom = 0;
			iTicketCost = 0;
			iBanker = 0;
			iFriend = 0;
			iSetFriendCard = 0;
			iOnTurn = 0;
			iFirstTurn = 0;
			iMaxPlayer = 0;
			iTrumpCard = 0;
			iOrderScore = 0;
			iOrderRatio = 0;
			nOrderScoreDouble = 0;
			nOrderScoreQuad = 0;
			iNonBankerTotalScore = 0;
			iPlayerCardsLen = 0;
			iBeneathCardsLen = 0;
			// Nested construct results decide the return value, so a failing element stops the
			// remaining elements and the TLV count from being reset. nTLVNum is already zero at
			// that point only if the round loops succeed.
			for (int i = 0; i < 4; i++)
			{
				ret = astLastRoundCards[i].construct();
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				ret = astCurRoundCards[i].construct();
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			nTLVNum = 0;
			for (int i = 0; i < 16; i++)
			{
				ret = astTLVInfo[i].construct();
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}

		/// <summary>
		/// Rejects a null or empty buffer and a size larger than the array, then packs into a
		/// TdrWriteBuf limited to size bytes.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte []buffer, int size, ref int usedSize, UInt32 cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
			// buffer and usedSize change only on success, so after any error the caller's usedSize
			// keeps its previous value even if some bytes were already written.
			if (ret == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr(); 
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}

		/// <summary>
		/// Writes the fields in declaration order. unpack and load read them back in this same
		/// order, so moving or adding a field here has to be matched in both readers.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0 or above CURRVERSION means the current version; for example 0 and 7
			// both become 1. Only a value below BASEVERSION is rejected afterwards.
			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The fixed-size scalars come first; each write's error code is returned at once,
			// leaving destBuf partly filled.
			ret = destBuf.writeUInt32(dwGame_status);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt32(iTotalSecond);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt32(iLeftSecond);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt16(nTrustTotalSecond);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt8(chIsTestRoom);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt32(iTicketCost);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// All 4 entries are written regardless of content, so the array must keep at least 4
			// elements.
			for (int i = 0; i < 4; i++)
			{
				ret = destBuf.writeInt8(szUserOffine[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			ret = destBuf.writeInt32(iBanker);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt32(iFriend);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt32(iSetFriendCard);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt32(iOnTurn);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt32(iFirstTurn);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt32(iMaxPlayer);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt32(iTrumpCard);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt32(iOrderScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt32(iOrderRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt16(nOrderScoreDouble);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt16(nOrderScoreQuad);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = destBuf.writeInt32(iNonBankerTotalScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i = 0; i < 4; i++)
			{
				ret = destBuf.writeInt32(PlayerScore[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The length goes out before it is validated. An out-of-range value is therefore
			// already in destBuf when the error code is returned.
			ret = destBuf.writeInt32(iPlayerCardsLen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// Three checks guard the element loop: a negative count, a count above the capacity of
			// 32, and a count larger than the array actually held. Any of them ends the pack with
			// no element written.
			if (0 > iPlayerCardsLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (32 < iPlayerCardsLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			if (PlayerCards.Length < iPlayerCardsLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			// Writes only the first iPlayerCardsLen entries; with a length of 3, PlayerCards[0..2]
			// follow the length and the remaining 29 slots are not sent.
			for (int i = 0; i < iPlayerCardsLen; i++)
			{
				ret = destBuf.writeInt32(PlayerCards[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// Same length-then-elements pattern as PlayerCards, with a capacity of 8.
			ret = destBuf.writeInt32(iBeneathCardsLen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			if (0 > iBeneathCardsLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (8 < iBeneathCardsLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			if (BeneathCards.Length < iBeneathCardsLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			for (int i = 0; i < iBeneathCardsLen; i++)
			{
				ret = destBuf.writeInt32(BeneathCards[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// Each nested record packs itself into the same destBuf at the clamped cutVer,
			// last-round cards first and then current-round cards, 4 of each.
			for (int i = 0; i < 4; i++)
			{
				ret = astLastRoundCards[i].pack(ref destBuf, cutVer); 
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				ret = astCurRoundCards[i].pack(ref destBuf, cutVer); 
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// nTLVNum is written, then checked for range 0 to 16 and against the array length
			// before any element is packed.
			ret = destBuf.writeInt16(nTLVNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			if (0 > nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (16 < nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			if (astTLVInfo.Length < nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			// Only the first nTLVNum nested units are packed; with nTLVNum 0 nothing follows the
			// count.
			for (int i = 0; i < nTLVNum; i++)
			{
				ret = astTLVInfo[i].pack(ref destBuf, cutVer); 
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}

		/// <summary>
		/// Returns a fixed constant; it does not depend on the length fields or on the current
		/// contents.
		/// </summary>
		public UInt32 getMaxNetSize()
		{
			return 167389;
		}


		/// <summary>
		/// Same argument checks as pack, reading at most size bytes. usedSize is set even when the
		/// unpack fails, so it then shows how far reading got.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte []buffer, int size, ref int usedSize, UInt32 cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// Mirrors pack field by field. The array length checks differ: instead of rejecting a
		/// short array, this method grows it to fit the incoming count.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			// Same version clamping as pack; the clamped value is what the nested unpack calls
			// receive.
			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readUInt32(ref dwGame_status);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iTotalSecond);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iLeftSecond);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt16(ref nTrustTotalSecond);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt8(ref chIsTestRoom);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iTicketCost);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// All 4 signed bytes are read into the existing array, which the constructor sized at
			// 4.
			for (int i = 0; i < 4; i++)
			{
				ret = srcBuf.readInt8(ref szUserOffine[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			ret = srcBuf.readInt32(ref iBanker);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iFriend);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iSetFriendCard);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iOnTurn);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iFirstTurn);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iMaxPlayer);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iTrumpCard);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iOrderScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iOrderRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt16(ref nOrderScoreDouble);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt16(ref nOrderScoreQuad);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iNonBankerTotalScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i = 0; i < 4; i++)
			{
				ret = srcBuf.readInt32(ref PlayerScore[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// The count is stored into iPlayerCardsLen before it is range-checked, so a rejected
			// value stays in the field after the error.
			ret = srcBuf.readInt32(ref iPlayerCardsLen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			if (0 > iPlayerCardsLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (32 < iPlayerCardsLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Grows the array only when it is shorter than the count and never shrinks it. With a
			// count of 5 and a 32-slot array, entries 0 to 4 are overwritten and 5 to 31 keep
			// their earlier values.
			if (PlayerCards.Length < iPlayerCardsLen)
			{
				PlayerCards = new Int32[iPlayerCardsLen];
			}

			// Reads exactly iPlayerCardsLen values; a count of 0 reads none and leaves the array
			// as it was.
			for (int i = 0; i < iPlayerCardsLen; i++)
			{
				ret = srcBuf.readInt32(ref PlayerCards[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			ret = srcBuf.readInt32(ref iBeneathCardsLen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			if (0 > iBeneathCardsLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (8 < iBeneathCardsLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Same grow-only rule as PlayerCards, with the count limited to 8.
			if (BeneathCards.Length < iBeneathCardsLen)
			{
				BeneathCards = new Int32[iBeneathCardsLen];
			}

			for (int i = 0; i < iBeneathCardsLen; i++)
			{
				ret = srcBuf.readInt32(ref BeneathCards[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// The 8 nested round records are read in full from the same srcBuf, in the order pack
			// wrote them.
			for (int i = 0; i < 4; i++)
			{
				ret = astLastRoundCards[i].unpack(ref srcBuf, cutVer); 
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				ret = astCurRoundCards[i].unpack(ref srcBuf, cutVer); 
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// nTLVNum is limited to 0 to 16 just like the other counts, checked after the value is
			// stored.
			ret = srcBuf.readInt16(ref nTLVNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			if (0 > nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (16 < nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// A replacement array is filled with new units, because the element loop below calls
			// unpack on each entry and would fail on a null slot.
			if (astTLVInfo.Length < nTLVNum)
			{
				astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for (int i = 0; i < nTLVNum; i++)
				{
					astTLVInfo[i] = new TSOTLVUNIT();
				}
			}

			// Only nTLVNum units are read; units past that index keep whatever they held before.
			for (int i = 0; i < nTLVNum; i++)
			{
				ret = astTLVInfo[i].unpack(ref srcBuf, cutVer); 
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}

		/// <summary>
		/// Same argument checks and usedSize handling as the unpack wrapper, but delegates to load.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref byte []buffer, int size, ref int usedSize, UInt32 cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// Reads the same field sequence as unpack, but every array is read at full capacity and
		/// the length fields are only stored, not used as element counts.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType load(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer)
		{
			// Called on srcBuf before any field is read; the nested load calls below receive this
			// same buffer.
			srcBuf.disableEndian();
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || cutVer > CURRVERSION)
			{
				cutVer = CURRVERSION;
			}

			if (cutVer < BASEVERSION)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readUInt32(ref dwGame_status);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iTotalSecond);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iLeftSecond);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt16(ref nTrustTotalSecond);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt8(ref chIsTestRoom);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iTicketCost);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i = 0; i < 4; i++)
			{
				ret = srcBuf.readInt8(ref szUserOffine[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			ret = srcBuf.readInt32(ref iBanker);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iFriend);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iSetFriendCard);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iOnTurn);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iFirstTurn);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iMaxPlayer);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iTrumpCard);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iOrderScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iOrderRatio);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt16(ref nOrderScoreDouble);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt16(ref nOrderScoreQuad);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = srcBuf.readInt32(ref iNonBankerTotalScore);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i = 0; i < 4; i++)
			{
				ret = srcBuf.readInt32(ref PlayerScore[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// iPlayerCardsLen is read but neither range-checked nor used as a count here.
			ret = srcBuf.readInt32(ref iPlayerCardsLen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// Makes sure 32 slots exist, because the loop below always reads 32 values; with
			// iPlayerCardsLen 3, load still reads 32 values.
			if (PlayerCards.Length < 32)
			{
				PlayerCards = new Int32[32];
			}
			for (int i = 0; i < 32; i++)
			{
				ret = srcBuf.readInt32(ref PlayerCards[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// As with PlayerCards, the count is stored unchecked and all 8 BeneathCards slots are
			// read.
			ret = srcBuf.readInt32(ref iBeneathCardsLen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			if (BeneathCards.Length < 8)
			{
				BeneathCards = new Int32[8];
			}
			for (int i = 0; i < 8; i++)
			{
				ret = srcBuf.readInt32(ref BeneathCards[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			// Nested records are loaded with the same srcBuf and clamped cutVer, 4 last-round and
			// then 4 current-round.
			for (int i = 0; i < 4; i++)
			{
				ret = astLastRoundCards[i].load(ref srcBuf, cutVer); 
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			for (int i = 0; i < 4; i++)
			{
				ret = astCurRoundCards[i].load(ref srcBuf, cutVer); 
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			// nTLVNum is read but all 16 TLV units are loaded regardless of its value.
			ret = srcBuf.readInt16(ref nTLVNum);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// A shorter array is replaced by 16 new units, so every slot the loop reads into
			// exists.
			if (astTLVInfo.Length < 16)
			{
				astTLVInfo = new TSOTLVUNIT[16];
				for (int i = 0; i < 16; i++)
				{
					astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			for (int i = 0; i < 16; i++)
			{
				ret = astTLVInfo[i].load(ref srcBuf, cutVer); 
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}

		/// <summary>
		/// Renders into a fresh TdrVisualBuf and hands its text back through buffer. The text is
		/// returned even on error, so it can hold the fields printed before the failure.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{
			tsf4g_tdr_csharp.TdrVisualBuf destBuf = new tsf4g_tdr_csharp.TdrVisualBuf();
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return ret;
		}

		/// <summary>
		/// Prints the fields in declaration order, one labelled line per scalar, using indent and
		/// separator for layout. Nested records print beneath their own index lines.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType visualize(ref tsf4g_tdr_csharp.TdrVisualBuf destBuf, int indent, char separator)
		{
			tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[dwGame_status]", "{0:d}", new object[]{dwGame_status});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTotalSecond]", "{0:d}", new object[]{iTotalSecond});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iLeftSecond]", "{0:d}", new object[]{iLeftSecond});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTrustTotalSecond]", "{0:d}", new object[]{nTrustTotalSecond});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// chIsTestRoom is shown as two hex digits, unlike the decimal format of the other
			// scalars, and szUserOffine entries use the same hex format.
			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chIsTestRoom]", "0x{0:x2}", new object[]{chIsTestRoom});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTicketCost]", "{0:d}", new object[]{iTicketCost});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Array output is a printArray header with the label and count, then each element,
			// then one separator after the last element.
			ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[szUserOffine]", 4);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i = 0; i < 4; i++)
			{
				ret = destBuf.sprintf("0x{0:x2}", szUserOffine[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.sprintf("{0}", separator);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iBanker]", "{0:d}", new object[]{iBanker});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iFriend]", "{0:d}", new object[]{iFriend});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iSetFriendCard]", "{0:d}", new object[]{iSetFriendCard});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iOnTurn]", "{0:d}", new object[]{iOnTurn});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iFirstTurn]", "{0:d}", new object[]{iFirstTurn});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iMaxPlayer]", "{0:d}", new object[]{iMaxPlayer});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iTrumpCard]", "{0:d}", new object[]{iTrumpCard});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iOrderScore]", "{0:d}", new object[]{iOrderScore});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iOrderRatio]", "{0:d}", new object[]{iOrderRatio});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nOrderScoreDouble]", "{0:d}", new object[]{nOrderScoreDouble});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nOrderScoreQuad]", "{0:d}", new object[]{nOrderScoreQuad});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iNonBankerTotalScore]", "{0:d}", new object[]{iNonBankerTotalScore});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[PlayerScore]", 4);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i = 0; i < 4; i++)
			{
				ret = destBuf.sprintf("{0:d}", PlayerScore[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.sprintf("{0}", separator);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iPlayerCardsLen]", "{0:d}", new object[]{iPlayerCardsLen});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// Counts are checked for 0 to 32 here too, so visualizing a record with a bad length
			// returns an error after the length line is printed.
			if (0 > iPlayerCardsLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (32 < iPlayerCardsLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Only the first iPlayerCardsLen entries are printed, matching what pack would send.
			ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[PlayerCards]", iPlayerCardsLen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i = 0; i < iPlayerCardsLen; i++)
			{
				ret = destBuf.sprintf("{0:d}", PlayerCards[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.sprintf("{0}", separator);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iBeneathCardsLen]", "{0:d}", new object[]{iBeneathCardsLen});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// Same 0 to 8 check as pack, made before any BeneathCards entry is printed.
			if (0 > iBeneathCardsLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (8 < iBeneathCardsLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			ret = tsf4g_tdr_csharp.TdrBufUtil.printArray(ref destBuf, indent, separator, "[BeneathCards]", iBeneathCardsLen);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i = 0; i < iBeneathCardsLen; i++)
			{
				ret = destBuf.sprintf("{0:d}", BeneathCards[i]);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			ret = destBuf.sprintf("{0}", separator);
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Null entries are skipped silently rather than reported, so the printed index
			// sequence can have gaps.
			for (int i = 0; i < 4; i++)
			{
				if (astLastRoundCards[i] == null)
				{
					continue;
				}
				ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astLastRoundCards]", i, true);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

				// A negative indent is passed to the nested record unchanged; otherwise the nested
				// record prints one level deeper than its index line.
				if (indent < 0)
				{
					ret = astLastRoundCards[i].visualize(ref destBuf, indent, separator);
				}
				else
				{
					ret = astLastRoundCards[i].visualize(ref destBuf, indent+1, separator);
				}
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			for (int i = 0; i < 4; i++)
			{
				if (astCurRoundCards[i] == null)
				{
					continue;
				}
				ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astCurRoundCards]", i, true);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

				if (indent < 0)
				{
					ret = astCurRoundCards[i].visualize(ref destBuf, indent, separator);
				}
				else
				{
					ret = astCurRoundCards[i].visualize(ref destBuf, indent+1, separator);
				}
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", new object[]{nTLVNum});
			if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// Same 0 to 16 check on nTLVNum before any TLV unit is printed.
			if (0 > nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (16 < nTLVNum)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Only the first nTLVNum units are printed; each is marked by its index, null entries
			// skipped as above.
			for (int i = 0; i < nTLVNum; i++)
			{
				if (astTLVInfo[i] == null)
				{
					continue;
				}
				ret = tsf4g_tdr_csharp.TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}

				if (indent < 0)
				{
					ret = astTLVInfo[i].visualize(ref destBuf, indent, separator);
				}
				else
				{
					ret = astTLVInfo[i].visualize(ref destBuf, indent+1, separator);
				}
				if (ret != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}
			return ret;
		}

		/// <summary>
		/// Validates the buffer the same way as the other wrappers, then delegates to the overload
		/// below, whose result it returns.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(byte []buffer, int size, ref UInt32 sizeInfo)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.getSizeInfo(srcBuf, ref sizeInfo);
			return ret;
		}

		/// <summary>
		/// Reads nothing from srcBuf and leaves sizeInfo unchanged; it always returns
		/// TDR_ERR_HAVE_NOT_SET_SIZEINFO.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType getSizeInfo(tsf4g_tdr_csharp.TdrReadBuf srcBuf, ref UInt32 sizeInfo)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
}
}
