/*
 * Holds one card-giving notification message and converts it to and from a binary buffer through
 * the tsf4g TDR buffer classes. The message has a counted card list, ten nested OneType entries,
 * several 8-bit flags and 32-bit turn values, a fixed block of 39 ints, a second counted card
 * list, and up to 16 TSOTLVUNIT entries. pack and unpack walk the fields in declaration order and
 * write or read each count just before its array; load reads every array slot whether or not a
 * count covers it. visualize prints the same fields as text. construct resets the counts and
 * nested entries before reuse.
 */
namespace ZalnoMex
{
	using tsf4g_tdr_csharp;

	/// <summary>
	/// Each byte-array overload wraps the matching TdrWriteBuf, TdrReadBuf or TdrVisualBuf
	/// overload, which does the field-by-field work.
	/// </summary>
	public class TCMD_NOTIFY_GIVE_CARDS : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Allocates every array at its largest size (39, 10, 39, 39, 16) and fills the object
		/// arrays, so the serializers can call into the nested entries without creating them first.
		/// </summary>
		public TCMD_NOTIFY_GIVE_CARDS()
		{
			m_cards = new int[39];
			astM_cardtype = new OneType[10];
			for (int i=0; i<10; ++i)
			{
				astM_cardtype[i] = new OneType();
			}
			buf81plus = new int[39];
			m_realcards = new int[39];
			astTLVInfo = new TSOTLVUNIT[16];
			for (int i=0; i<16; ++i)
			{
				astTLVInfo[i] = new TSOTLVUNIT();
			}
		}

		/// <summary>
		/// Zeroes the counts and flags and constructs each nested entry, but leaves the int arrays
		/// as they are; the counts alone hide stale values. It stops at the first nested failure,
		/// so later entries keep their old state.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			iCardnum = 0;
			for (int i=0; i<10; ++i)
			{
				ret = (astM_cardtype[i].construct());
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			chBNeedAddScore = 0;
			chBFinishThisLound = 0;
			iM_timetogivecard = 0;
			iWhoisonturn = 0;
			iWhogivethiscards = 0;
			chBfailshuaipai = 0;
			iM_realcardsnum = 0;
			nTLVNum = 0;
			for (int i=0; i<16; ++i)
			{
				ret = (astTLVInfo[i].construct());
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			return ret;
		}

		/// <summary>
		/// Rejects a null or empty buffer, or a size longer than the array. buffer and usedSize are
		/// replaced only on success, so a failed pack leaves usedSize untouched.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = pack(ref destBuf, cutVer);
			if (ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}

		/// <summary>
		/// cutVer 0 or anything above CURRVERSION becomes CURRVERSION; with both versions at 1, a
		/// call with cutVer 5 runs as version 1. A value below BASEVERSION fails.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			// The count is written before it is range-checked, so when the check fails the buffer
			// already holds those 4 bytes.
			ret = (destBuf.writeInt32(iCardnum));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 

			if (0 > iCardnum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (39 < iCardnum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			// m_cards is a public field that a caller can replace with a shorter array; this check
			// stops the loop from reading past it.
			if (m_cards.Length < iCardnum)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			for (int i=0; i<iCardnum; ++i)
			{
				ret = (destBuf.writeInt32(m_cards[i]));

				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret; 

			}

			// All ten entries are always written, since no count field governs them.
			for (int i=0; i<10; ++i)
			{
				ret = (astM_cardtype[i].pack(ref destBuf, cutVer));
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}

			ret = (destBuf.writeInt8(chBNeedAddScore));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 


			ret = (destBuf.writeInt8(chBFinishThisLound));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 


			ret = (destBuf.writeInt32(iM_timetogivecard));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 


			ret = (destBuf.writeInt32(iWhoisonturn));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 


			ret = (destBuf.writeInt32(iWhogivethiscards));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 


			ret = (destBuf.writeInt8(chBfailshuaipai));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 

			// buf81plus is always written in full: 39 ints, 156 bytes, whatever their contents.
			for (int i=0; i<39; ++i)
			{
				ret = (destBuf.writeInt32(buf81plus[i]));

				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret; 

			}

			ret = (destBuf.writeInt32(iM_realcardsnum));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 

			if (0 > iM_realcardsnum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (39 < iM_realcardsnum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			if (m_realcards.Length < iM_realcardsnum)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			for (int i=0; i<iM_realcardsnum; ++i)
			{
				ret = (destBuf.writeInt32(m_realcards[i]));

				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret; 

			}

			// The TLV count is written as 16 bits, and only the first nTLVNum entries follow it,
			// with at most 16.
			ret = (destBuf.writeInt16(nTLVNum));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 

			if (0 > nTLVNum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (16 < nTLVNum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			if (astTLVInfo.Length < nTLVNum)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			for (int i=0; i<nTLVNum; ++i)
			{
				ret = (astTLVInfo[i].pack(ref destBuf, cutVer));
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}

			return ret;
		}

		/// <summary>
		/// pack, unpack and load all clamp cutVer against these two values.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Returns a fixed constant. It is not derived from the current counts or field values.
		/// </summary>
		public uint getMaxNetSize()
		{

			return 167273;
		}

		/// <summary>
		/// usedSize is set even when unpacking fails, so it shows how far reading got before the
		/// error.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// Reads fields in exactly the order pack writes them, so any change to one method must be
		/// matched in the other.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = (srcBuf.readInt32(ref iCardnum));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 

			if (0 > iCardnum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (39 < iCardnum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			// The array only grows and never shrinks. Slots past the new count keep their earlier
			// values.
			if (m_cards.Length < iCardnum)
			{
				m_cards = new int[iCardnum];
			}
			for (int i=0; i<iCardnum; ++i)
			{
				ret = (srcBuf.readInt32(ref m_cards[i]));

				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret; 

			}

			for (int i=0; i<10; ++i)
			{
				ret = (astM_cardtype[i].unpack(ref srcBuf, cutVer));
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}

			ret = (srcBuf.readInt8(ref chBNeedAddScore));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 


			ret = (srcBuf.readInt8(ref chBFinishThisLound));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 


			ret = (srcBuf.readInt32(ref iM_timetogivecard));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 


			ret = (srcBuf.readInt32(ref iWhoisonturn));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 


			ret = (srcBuf.readInt32(ref iWhogivethiscards));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 


			ret = (srcBuf.readInt8(ref chBfailshuaipai));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 

			// buf81plus is read into the existing array with no length check, so that field must
			// keep at least 39 slots.
			for (int i=0; i<39; ++i)
			{
				ret = (srcBuf.readInt32(ref buf81plus[i]));

				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret; 

			}

			ret = (srcBuf.readInt32(ref iM_realcardsnum));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 

			if (0 > iM_realcardsnum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (39 < iM_realcardsnum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			if (m_realcards.Length < iM_realcardsnum)
			{
				m_realcards = new int[iM_realcardsnum];
			}
			for (int i=0; i<iM_realcardsnum; ++i)
			{
				ret = (srcBuf.readInt32(ref m_realcards[i]));

				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret; 

			}

			ret = (srcBuf.readInt16(ref nTLVNum));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 

			if (0 > nTLVNum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (16 < nTLVNum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			// Only a grown array gets fresh TSOTLVUNIT objects. Entries from an earlier message
			// are reused and overwritten by their own unpack.
			if (astTLVInfo.Length < nTLVNum)
			{
				astTLVInfo = new TSOTLVUNIT[nTLVNum];
				for (int i=0; i<nTLVNum; ++i)
				{
					astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			for (int i=0; i<nTLVNum; ++i)
			{
				ret = (astTLVInfo[i].unpack(ref srcBuf, cutVer));
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}

			return ret;
		}

		/// <summary>
		/// Same wrapper as the unpack overload, but it routes to the fixed-layout load.
		/// </summary>
		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = load(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// Calls disableEndian on the buffer before reading. Counts are read but never
		/// range-checked, and every array is read at full capacity. The plain fields therefore take
		/// 4+156+15+156+4+156+2 = 493 bytes, plus whatever the ten OneType and sixteen TSOTLVUNIT
		/// loads consume.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			ret = (srcBuf.readInt32(ref iCardnum));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 

			// Restores full capacity if the field was replaced, because all 39 slots are read
			// below regardless of iCardnum.
			if (m_cards.Length < 39)
			{
				m_cards = new int[39];
			}
			for (int i=0; i<39; ++i)
			{
				ret = (srcBuf.readInt32(ref m_cards[i]));

				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret; 

			}

			for (int i=0; i<10; ++i)
			{
				ret = (astM_cardtype[i].load(ref srcBuf, cutVer));
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}

			ret = (srcBuf.readInt8(ref chBNeedAddScore));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 


			ret = (srcBuf.readInt8(ref chBFinishThisLound));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 


			ret = (srcBuf.readInt32(ref iM_timetogivecard));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 


			ret = (srcBuf.readInt32(ref iWhoisonturn));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 


			ret = (srcBuf.readInt32(ref iWhogivethiscards));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 


			ret = (srcBuf.readInt8(ref chBfailshuaipai));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 

			for (int i=0; i<39; ++i)
			{
				ret = (srcBuf.readInt32(ref buf81plus[i]));

				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret; 

			}

			ret = (srcBuf.readInt32(ref iM_realcardsnum));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 

			// As with m_cards, all 39 slots are read, independent of iM_realcardsnum.
			if (m_realcards.Length < 39)
			{
				m_realcards = new int[39];
			}
			for (int i=0; i<39; ++i)
			{
				ret = (srcBuf.readInt32(ref m_realcards[i]));

				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret; 

			}

			ret = (srcBuf.readInt16(ref nTLVNum));

			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret; 

			// The array is rebuilt at 16 fresh entries only when it is shorter. All 16 are then
			// loaded even if nTLVNum is smaller.
			if (astTLVInfo.Length < 16)
			{
				astTLVInfo = new TSOTLVUNIT[16];
				for (int i=0; i<16; ++i)
				{
					astTLVInfo[i] = new TSOTLVUNIT();
				}
			}
			for (int i=0; i<16; ++i)
			{
				ret = (astTLVInfo[i].load(ref srcBuf, cutVer));
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}

			return ret;
		}

		/// <summary>
		/// Collects the text in a new TdrVisualBuf and returns it through buffer even when
		/// formatting stops with an error.
		/// </summary>
		public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
		{
			TdrVisualBuf destBuf = new TdrVisualBuf();
			TdrError.ErrorType ret = visualize(ref destBuf, indent, separator);
			buffer = destBuf.getVisualBuf();
			return ret;
		}

		/// <summary>
		/// Each count is printed before it is range-checked, so on a bad count the output ends
		/// right after that count's line.
		/// </summary>
		public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iCardnum]", "{0:d}", iCardnum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 > iCardnum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (39 < iCardnum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			// printArray writes the header. The loop appends only iCardnum values, and the
			// separator written next ends the line.
			ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[m_cards]", iCardnum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i=0; i<iCardnum; ++i)
			{

				ret = destBuf.sprintf("{0:d}", m_cards[i]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			ret = destBuf.sprintf("{0}", separator);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			// Null entries are skipped without output. Each other entry's index is printed, then
			// the entry dumps itself.
			for (int i=0; i<10; ++i)
			{
				if (astM_cardtype[i] == null)
					continue;
				ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astM_cardtype]", i, true);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				// A negative indent is passed through unchanged; otherwise nested entries print
				// one level deeper.
				if (0 > indent)
					ret = astM_cardtype[i].visualize(ref destBuf, indent, separator);
				else
					ret = astM_cardtype[i].visualize(ref destBuf, indent+1, separator);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}

			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBNeedAddScore]", "0x{0:x2}", chBNeedAddScore);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBFinishThisLound]", "0x{0:x2}", chBFinishThisLound);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iM_timetogivecard]", "{0:d}", iM_timetogivecard);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhoisonturn]", "{0:d}", iWhoisonturn);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iWhogivethiscards]", "{0:d}", iWhogivethiscards);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[chBfailshuaipai]", "0x{0:x2}", chBfailshuaipai);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			// The whole 39-value block is printed, matching how pack and unpack treat it.
			ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[buf81plus]", 39);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i=0; i<39; ++i)
			{
				ret = destBuf.sprintf("{0:d}", buf81plus[i]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			ret = destBuf.sprintf("{0}", separator);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iM_realcardsnum]", "{0:d}", iM_realcardsnum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 > iM_realcardsnum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (39 < iM_realcardsnum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			// Only the counted real cards are printed, followed by a separator to close the line.
			ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[m_realcards]", iM_realcardsnum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			for (int i=0; i<iM_realcardsnum; ++i)
			{

				ret = destBuf.sprintf("{0:d}", m_realcards[i]);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			ret = destBuf.sprintf("{0}", separator);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}

			ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return ret;
			}
			if (0 > nTLVNum)
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			if (16 < nTLVNum)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

			// Prints only the first nTLVNum entries and skips any null ones. The same indent rule
			// as the OneType loop applies.
			for (int i=0; i<nTLVNum; ++i)
			{
				if (astTLVInfo[i] == null)
					continue;
				ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
				if (0 > indent)
					ret = astTLVInfo[i].visualize(ref destBuf, indent, separator);
				else
					ret = astTLVInfo[i].visualize(ref destBuf, indent+1, separator);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}

			return ret;
		}

		/// <summary>
		/// If the buffer passes the length check, the result is always the inner overload's error,
		/// since that overload never computes a size.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref uint sizeInfo)
		{
			if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = getSizeInfo(srcBuf, ref sizeInfo);
			return ret;
		}

		/// <summary>
		/// Size info is not supported for this message, so this always returns
		/// TDR_ERR_HAVE_NOT_SET_SIZEINFO and never sets sizeInfo.
		/// </summary>
		public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref uint sizeInfo)
		{
			return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
		}
		/// <summary>
		/// Number of valid m_cards entries. pack, unpack and visualize require 0 to 39.
		/// </summary>
		public	int	iCardnum;
		public int[] m_cards;
		public	OneType[] astM_cardtype;
		/// <summary>
		/// The three sbyte fields are serialized as single bytes and printed as two hex digits.
		/// </summary>
		public	sbyte	chBNeedAddScore;
		public	sbyte	chBFinishThisLound;
		public	int	iM_timetogivecard;
		public	int	iWhoisonturn;
		public	int	iWhogivethiscards;
		public	sbyte	chBfailshuaipai;
		/// <summary>
		/// Fixed block of 39 ints, always serialized in full.
		/// </summary>
		public int[] buf81plus;
		/// <summary>
		/// Number of valid m_realcards entries, with the same 0 to 39 range as iCardnum.
		/// </summary>
		public	int	iM_realcardsnum;
		public int[] m_realcards;
		/// <summary>
		/// Number of valid astTLVInfo entries. It is stored as 16 bits and must be 0 to 16 for
		/// pack, unpack and visualize.
		/// </summary>
		public	short	nTLVNum;
		public TSOTLVUNIT[] astTLVInfo;
	}

}
