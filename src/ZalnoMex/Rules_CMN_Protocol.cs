/*
 * Serializes two score-ordering messages to and from TDR byte buffers, and also renders them as
 * text. Each class stores Int16 fields plus count-prefixed arrays of TSOTLVUNIT records, and the
 * second class also has a count-prefixed Int16 list. The byte-array overloads of pack, unpack,
 * load and getSizeInfo check the buffer, wrap it in a TdrWriteBuf or TdrReadBuf, and delegate to
 * the buffer overload. pack and unpack use the same field order, with each count placed directly
 * before its elements. load instead reads every array at full capacity, whatever the counts say.
 */
using System;
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
/// <summary>
/// Layout under pack/unpack is nScore, nTLVNum, then nTLVNum TSOTLVUNIT records; under load all 16
/// records follow nTLVNum.
/// </summary>
public class TCMD_REQUEST_ORDER_SCORE : tsf4g_csharp_interface, IPackable, IUnpackable
{
    /// <summary>
    /// Both versions are 1, so every cutVer ends up as 1: a cutVer of 0 or above 1 is clamped to
    /// CURRVERSION, and the BASEVERSION test can then never fail.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public Int16 nScore;
    /// <summary>
    /// Number of astTLVInfo entries that pack, unpack and visualize process; those methods reject
    /// values below 0 or above 16.
    /// </summary>
    public Int16 nTLVNum;
    public TSOTLVUNIT[] astTLVInfo;

    /// <summary>
    /// Preallocates all 16 records so construct, pack and load can index them directly without null
    /// checks.
    /// </summary>
    public TCMD_REQUEST_ORDER_SCORE()
    {
      astTLVInfo = new TSOTLVUNIT[16];
      for (int i = 0, icnt = 16; i < icnt; ++i)
        astTLVInfo[i] = new TSOTLVUNIT();
    }

    /// <summary>
    /// Zeroes both scalars and calls construct on each of the 16 records, returning the first
    /// non-success code; records after a failing one are left untouched.
    /// </summary>
    public TdrError.ErrorType construct()
    {
      TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
      nScore = 0;
      nTLVNum = 0;
      for (int i = 0, icnt = 16; i < icnt; ++i)
        if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = astTLVInfo[i].construct()))
          return _ret; 
      return _ret;
    }

    /// <summary>
    /// Rejects a null or empty array, or a size beyond its length, before writing anything. buffer
    /// and usedSize are assigned only on success, so callers must check the return before reading
    /// usedSize.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
      TdrError.ErrorType _ret = pack(ref destBuf, cutVer);
      if (TdrError.ErrorType.TDR_NO_ERROR == _ret)
      {
        buffer = destBuf.getBeginPtr();
        usedSize = destBuf.getUsedSize();
      }
      return _ret;
    }

    /// <summary>
    /// The header values are written before nTLVNum is validated, so on a count error the buffer
    /// already holds nScore and nTLVNum.
    /// </summary>
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
      TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
      if (cutVer == 0 || cutVer > CURRVERSION)
      {
        cutVer = CURRVERSION;
      }
      if (cutVer < BASEVERSION)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = destBuf.writeInt16(nScore))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = destBuf.writeInt16(nTLVNum))) return _ret;
      // Example: nTLVNum = 17 returns TDR_ERR_REFER_SURPASS_COUNT, and nTLVNum = -1 returns
      // TDR_ERR_MINUS_REFER_VALUE.
      if (0 > nTLVNum)
      {
        return (TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE);
      }
      if (16 < nTLVNum)
      {
        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
      }
      // Catches a caller having replaced astTLVInfo with an array shorter than the count.
      if (astTLVInfo.Length < nTLVNum)
      {
        return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
      }
      // Only the first nTLVNum records are written; with nTLVNum = 3, records 0 to 2 go out and
      // the other 13 are not serialized.
      for (int i = 0, icnt = nTLVNum; i < icnt; ++i)
      {
        if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = astTLVInfo[i].pack(ref destBuf, cutVer)))
          return _ret; 
      }
      return _ret;
    }

    /// <summary>
    /// Returns a fixed constant, not a value computed from the current field values.
    /// </summary>
    public UInt32 getMaxNetSize()
    {
      return (166724);
    }

    /// <summary>
    /// Unlike pack, this sets usedSize even on failure, reporting how far reading got.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
      TdrError.ErrorType _ret = unpack(ref srcBuf, cutVer);
      usedSize = srcBuf.getUsedSize();
      return (_ret);
    }

    /// <summary>
    /// Fields are overwritten as they are read, so a failure partway leaves the object partly
    /// updated.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
      TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
      if (cutVer == 0 || cutVer > CURRVERSION)
      {
        cutVer = CURRVERSION;
      }
      if (cutVer < BASEVERSION)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nScore))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nTLVNum))) return _ret;
      if (0 > nTLVNum)
      {
        return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
      }
      if (16 < nTLVNum)
      {
        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
      }
      // The array only grows, never shrinks, so records at indexes beyond nTLVNum keep whatever
      // they held before.
      if (astTLVInfo.Length < nTLVNum)
      {
        astTLVInfo = new TSOTLVUNIT[nTLVNum];
        for (int i = 0, icnt = nTLVNum; i < icnt; ++i)
          astTLVInfo[i] = new TSOTLVUNIT();
      }
      for (int i = 0, icnt = nTLVNum; i < icnt; ++i)
      {
        if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = astTLVInfo[i].unpack(ref srcBuf, cutVer)))
          return _ret; 
      }
      return _ret;
    }

    /// <summary>
    /// Same wrapper shape as unpack, but the delegate uses the fixed-capacity layout.
    /// </summary>
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
      TdrError.ErrorType _ret = load(ref srcBuf, cutVer);
      usedSize = srcBuf.getUsedSize();
      return (_ret);
    }

    /// <summary>
    /// Calls disableEndian on the source buffer before reading. nTLVNum is read but not
    /// range-checked, and it does not limit how many records are read: all 16 are loaded.
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();
      TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
      if (cutVer == 0 || cutVer > CURRVERSION)
      {
        cutVer = CURRVERSION;
      }
      if (cutVer < BASEVERSION)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nScore))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nTLVNum))) return _ret;
      // Replaces an array shorter than 16 with 16 fresh records, so the fixed loop below stays
      // within bounds.
      if (astTLVInfo.Length < 16)
      {
        astTLVInfo = new TSOTLVUNIT[16];
        for (int i = 0, icnt = 16; i < icnt; ++i)
          astTLVInfo[i] = new TSOTLVUNIT();
      }
      for (int i = 0, icnt = 16; i < icnt; ++i)
      {
        if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = astTLVInfo[i].load(ref srcBuf, cutVer)))
          return _ret; 
      }
      return _ret;
    }

    /// <summary>
    /// buffer is assigned even when visualizing fails, so it can hold partial text.
    /// </summary>
    public TdrError.ErrorType visualize(ref String buffer, int indent, char separator)
    {
      TdrVisualBuf destBuf = new TdrVisualBuf();
      TdrError.ErrorType _ret = visualize(ref destBuf, indent, separator);
      buffer = destBuf.getVisualBuf();
      return _ret;
    }

    /// <summary>
    /// Bounds are checked only after nTLVNum has been printed, so an out-of-range count still
    /// appears in the text before the error is returned.
    /// </summary>
    public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
    {
      TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nScore]", "{0:d}", nScore))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum))) return _ret;
      if (0 > nTLVNum)
      {
        return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
      }
      if (16 < nTLVNum)
      {
        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
      }
      // Null records are skipped. Each record prints an index header and is then nested one level
      // deeper, unless indent is negative: indent 2 prints records at 3, while indent -1 passes -1
      // through unchanged.
      for (int i = 0, icnt = nTLVNum; i < icnt; ++i)
      {
        if (null == astTLVInfo[i])
          continue;
        if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true))) return _ret;
        if (0 > indent)
        {
          _ret = astTLVInfo[i].visualize(ref destBuf, indent, separator);
        }
        else
        {
          _ret = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
        }
        if (TdrError.ErrorType.TDR_NO_ERROR != _ret) return _ret;
      }
      return _ret;
    }

    /// <summary>
    /// Checks the length, wraps the buffer and delegates. Size information is not set for this
    /// type, so the result is TDR_ERR_HAVE_NOT_SET_SIZEINFO and sizeInfo is left unchanged.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref UInt32 sizeInfo)
    {
      if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
      TdrError.ErrorType _ret = getSizeInfo(srcBuf, ref sizeInfo);
      return (_ret);
    }

    public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)
    {
      return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }
}

/// <summary>
/// Layout under pack/unpack is seven Int16 header fields, nOrderScoreLen list values, nTLVNum, then
/// nTLVNum records. Under load, all 32 list values and all 16 records are read.
/// </summary>
public class TCMD_NOTIFY_ORDER_SCORE_START : tsf4g_csharp_interface, IPackable, IUnpackable
{
    /// <summary>
    /// As in the first class, any cutVer resolves to 1.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public Int16 nStartSeatID;
    public Int16 nStartScore;
    public Int16 nNextSeatID;
    public Int16 nOrderScoreTotalSecond;
    public Int16 nOrderScoreDouble;
    public Int16 nOrderScoreQuad;
    /// <summary>
    /// Number of OrderScoreList values in use; pack, unpack and visualize reject values below 0 or
    /// above 32.
    /// </summary>
    public Int16 nOrderScoreLen;
    public Int16[] OrderScoreList;
    public Int16 nTLVNum;
    public TSOTLVUNIT[] astTLVInfo;

    /// <summary>
    /// Preallocates the 32-value list and all 16 records that the fixed-capacity loops in load
    /// index.
    /// </summary>
    public TCMD_NOTIFY_ORDER_SCORE_START()
    {
      OrderScoreList = new Int16[32];
      astTLVInfo = new TSOTLVUNIT[16];
      for (int i = 0, icnt = 16; i < icnt; ++i)
        astTLVInfo[i] = new TSOTLVUNIT();
    }

    /// <summary>
    /// Resets the scalars and the records, but leaves OrderScoreList values as they were; with
    /// nOrderScoreLen at 0 they are not packed.
    /// </summary>
    public TdrError.ErrorType construct()
    {
      TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
      nStartSeatID = 0;
      nStartScore = 0;
      nNextSeatID = 0;
      nOrderScoreTotalSecond = 0;
      nOrderScoreDouble = 0;
      nOrderScoreQuad = 0;
      nOrderScoreLen = 0;
      nTLVNum = 0;
      for (int i = 0, icnt = 16; i < icnt; ++i)
        if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = astTLVInfo[i].construct()))
          return _ret; 
      return _ret;
    }

    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
      TdrError.ErrorType _ret = pack(ref destBuf, cutVer);
      if (TdrError.ErrorType.TDR_NO_ERROR == _ret)
      {
        buffer = destBuf.getBeginPtr();
        usedSize = destBuf.getUsedSize();
      }
      return _ret;
    }

    /// <summary>
    /// Each count is written first and then validated, so an error can leave a partly written
    /// buffer.
    /// </summary>
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
      TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
      if (cutVer == 0 || cutVer > CURRVERSION)
      {
        cutVer = CURRVERSION;
      }
      if (cutVer < BASEVERSION)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = destBuf.writeInt16(nStartSeatID))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = destBuf.writeInt16(nStartScore))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = destBuf.writeInt16(nNextSeatID))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = destBuf.writeInt16(nOrderScoreTotalSecond))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = destBuf.writeInt16(nOrderScoreDouble))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = destBuf.writeInt16(nOrderScoreQuad))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = destBuf.writeInt16(nOrderScoreLen))) return _ret;
      // Example: nOrderScoreLen = 33 returns TDR_ERR_REFER_SURPASS_COUNT after the seven header
      // values have already been written.
      if (0 > nOrderScoreLen)
      {
        return (TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE);
      }
      if (32 < nOrderScoreLen)
      {
        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
      }
      if (OrderScoreList.Length < nOrderScoreLen)
      {
        return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
      }
      // nTLVNum follows the list directly, so its offset depends on nOrderScoreLen. With 5 values,
      // nTLVNum begins right after those 5 Int16s, and unpack must read the list before it can
      // find nTLVNum.
      for (int i = 0, icnt = nOrderScoreLen; i < icnt; ++i)
      {
        if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = destBuf.writeInt16(OrderScoreList[i])))
          return _ret; 
      }
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = destBuf.writeInt16(nTLVNum))) return _ret;
      if (0 > nTLVNum)
      {
        return (TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE);
      }
      if (16 < nTLVNum)
      {
        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
      }
      if (astTLVInfo.Length < nTLVNum)
      {
        return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
      }
      for (int i = 0, icnt = nTLVNum; i < icnt; ++i)
      {
        if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = astTLVInfo[i].pack(ref destBuf, cutVer)))
          return _ret; 
      }
      return _ret;
    }

    /// <summary>
    /// Fixed constant, as in the first class.
    /// </summary>
    public UInt32 getMaxNetSize()
    {
      return (166800);
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
      TdrError.ErrorType _ret = unpack(ref srcBuf, cutVer);
      usedSize = srcBuf.getUsedSize();
      return (_ret);
    }

    /// <summary>
    /// Reads in exactly the order pack writes, failing on the first read error or out-of-range
    /// count.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
      TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
      if (cutVer == 0 || cutVer > CURRVERSION)
      {
        cutVer = CURRVERSION;
      }
      if (cutVer < BASEVERSION)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nStartSeatID))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nStartScore))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nNextSeatID))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nOrderScoreTotalSecond))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nOrderScoreDouble))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nOrderScoreQuad))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nOrderScoreLen))) return _ret;
      if (0 > nOrderScoreLen)
      {
        return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
      }
      if (32 < nOrderScoreLen)
      {
        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
      }
      // With the constructor's 32 slots and the cap of 32, this only reallocates if a caller has
      // replaced the array with a shorter one.
      if (OrderScoreList.Length < nOrderScoreLen)
      {
        OrderScoreList = new Int16[nOrderScoreLen];
      }
      for (int i = 0, icnt = nOrderScoreLen; i < icnt; ++i)
      {
        if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref OrderScoreList[i])))
          return _ret; 
      }
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nTLVNum))) return _ret;
      if (0 > nTLVNum)
      {
        return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
      }
      if (16 < nTLVNum)
      {
        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
      }
      if (astTLVInfo.Length < nTLVNum)
      {
        astTLVInfo = new TSOTLVUNIT[nTLVNum];
        for (int i = 0, icnt = nTLVNum; i < icnt; ++i)
          astTLVInfo[i] = new TSOTLVUNIT();
      }
      for (int i = 0, icnt = nTLVNum; i < icnt; ++i)
      {
        if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = astTLVInfo[i].unpack(ref srcBuf, cutVer)))
          return _ret; 
      }
      return _ret;
    }

    /// <summary>
    /// Same wrapper shape as unpack; usedSize reflects bytes consumed even on error.
    /// </summary>
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
      if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
      TdrError.ErrorType _ret = load(ref srcBuf, cutVer);
      usedSize = srcBuf.getUsedSize();
      return (_ret);
    }

    /// <summary>
    /// Fixed-capacity read: nOrderScoreLen and nTLVNum are stored but not range-checked, and 32
    /// list values plus 16 records are read whatever the counts.
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
    {
      srcBuf.disableEndian();
      TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
      if (cutVer == 0 || cutVer > CURRVERSION)
      {
        cutVer = CURRVERSION;
      }
      if (cutVer < BASEVERSION)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nStartSeatID))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nStartScore))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nNextSeatID))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nOrderScoreTotalSecond))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nOrderScoreDouble))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nOrderScoreQuad))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nOrderScoreLen))) return _ret;
      // Ensures the full 32-slot list exists before the fixed loop writes into it by ref.
      if (OrderScoreList.Length < 32)
      {
        OrderScoreList = new Int16[32];
      }
      for (int i = 0, icnt = 32; i < icnt; ++i)
      {
        if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref OrderScoreList[i])))
          return _ret; 
      }
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = srcBuf.readInt16(ref nTLVNum))) return _ret;
      // Same guard for the 16 records read below.
      if (astTLVInfo.Length < 16)
      {
        astTLVInfo = new TSOTLVUNIT[16];
        for (int i = 0, icnt = 16; i < icnt; ++i)
          astTLVInfo[i] = new TSOTLVUNIT();
      }
      for (int i = 0, icnt = 16; i < icnt; ++i)
      {
        if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = astTLVInfo[i].load(ref srcBuf, cutVer)))
          return _ret; 
      }
      return _ret;
    }

    public TdrError.ErrorType visualize(ref String buffer, int indent, char separator)
    {
      TdrVisualBuf destBuf = new TdrVisualBuf();
      TdrError.ErrorType _ret = visualize(ref destBuf, indent, separator);
      buffer = destBuf.getVisualBuf();
      return _ret;
    }

    /// <summary>
    /// Prints the scalar fields in wire order, then the list, then the records. Counts are checked
    /// right after they are printed.
    /// </summary>
    public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
    {
      TdrError.ErrorType _ret = TdrError.ErrorType.TDR_NO_ERROR;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nStartSeatID]", "{0:d}", nStartSeatID))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nStartScore]", "{0:d}", nStartScore))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nNextSeatID]", "{0:d}", nNextSeatID))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nOrderScoreTotalSecond]", "{0:d}", nOrderScoreTotalSecond))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nOrderScoreDouble]", "{0:d}", nOrderScoreDouble))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nOrderScoreQuad]", "{0:d}", nOrderScoreQuad))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nOrderScoreLen]", "{0:d}", nOrderScoreLen))) return _ret;
      if (0 > nOrderScoreLen)
      {
        return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
      }
      if (32 < nOrderScoreLen)
      {
        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
      }
      // printArray emits the list header with its count, and the values follow as sprintf output,
      // one per list entry.
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = TdrBufUtil.printArray(ref destBuf, indent, separator, "[OrderScoreList]", nOrderScoreLen))) return _ret;
      for (int i = 0, icnt = nOrderScoreLen; i < icnt; ++i)
      {
        if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = destBuf.sprintf("{0:d}", OrderScoreList[i])))
          return _ret; 
      }
      // A single separator closes the list line before nTLVNum is printed.
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = destBuf.sprintf("{0}", separator))) return _ret;
      if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum))) return _ret;
      if (0 > nTLVNum)
      {
        return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
      }
      if (16 < nTLVNum)
      {
        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
      }
      // Same record handling as the first class: null entries are skipped, and indent goes one
      // deeper unless it is negative.
      for (int i = 0, icnt = nTLVNum; i < icnt; ++i)
      {
        if (null == astTLVInfo[i])
          continue;
        if (TdrError.ErrorType.TDR_NO_ERROR != (_ret = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i, true))) return _ret;
        if (0 > indent)
        {
          _ret = astTLVInfo[i].visualize(ref destBuf, indent, separator);
        }
        else
        {
          _ret = astTLVInfo[i].visualize(ref destBuf, indent + 1, separator);
        }
        if (TdrError.ErrorType.TDR_NO_ERROR != _ret) return _ret;
      }
      return _ret;
    }

    /// <summary>
    /// Behaves as in the first class: size information is not set, so sizeInfo stays unchanged.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref UInt32 sizeInfo)
    {
      if (buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
      TdrError.ErrorType _ret = getSizeInfo(srcBuf, ref sizeInfo);
      return (_ret);
    }

    public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)
    {
      return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }
}

}
