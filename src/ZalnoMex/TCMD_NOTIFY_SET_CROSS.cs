/*
 * Encodes and decodes a message with a seat ID, a ratio, a stage, a count-prefixed list of up to
 * 25 Int32 cards and a count-prefixed list of up to 16 TLV units, using the TDR buffer classes.
 * The constructor sets up 25 card slots and 16 TLV slots; construct resets the scalars and each
 * TLV slot. pack and unpack handle the four Int32 scalars in order, then iCardsNum cards, then
 * nTLVNum and that many units, checking each count's range before its elements. load reads a fixed
 * layout with all 25 cards and all 16 units, whatever the counts hold. visualize writes the fields
 * out as text, and getSizeInfo returns an error code rather than a size.
 */
using System;
using tsf4g_tdr_csharp;

namespace ZalnoMex
{
//Metalib Tools V1.0. Code Generator
//Version :     1.0
//Description : TDR Pdu CSharp File

public class TCMD_NOTIFY_SET_CROSS : tsf4g_csharp_interface, IPackable, IUnpackable
{
    /// <summary>
    /// Sets up the full 25 cards and 16 TLV slots, which load reads and construct walks through.
    /// </summary>
    public TCMD_NOTIFY_SET_CROSS () 
    {
        Cards = new Int32[25];
        astTLVInfo = new TSOTLVUNIT[16];
        for ( int i = 0; i < 16; i++ )
        {
            astTLVInfo[i] = new TSOTLVUNIT();
           }
     }
    public Int32 iSeatID;
    public Int32 iRatio;
    public Int32 iStage;
    /// <summary>
    /// Number of leading Cards entries that pack, unpack and visualize use; only 0 to 25 is
    /// accepted.
    /// </summary>
    public Int32 iCardsNum;
    public Int32[] Cards;
    /// <summary>
    /// Number of leading astTLVInfo units, 0 to 16; on the wire it comes after the cards, so its
    /// offset depends on iCardsNum.
    /// </summary>
    public Int16 nTLVNum;
    public TSOTLVUNIT[] astTLVInfo;
    public static readonly uint BASEVERSION=1;
    public static readonly uint CURRVERSION=1;

    /// <summary>
    /// Sets the seat to -1, the ratio to 1, and the stage and both counts to 0, then resets each of
    /// the 16 TLV slots; Cards keeps its contents, but with iCardsNum 0 pack and unpack use none of
    /// them.
    /// </summary>
    public TdrError.ErrorType construct()
    { 
       TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
    
       iSeatID = -1;
       iRatio = 1;
       iStage = 0;
       iCardsNum = 0;
       nTLVNum = 0;
       for (int i = 0; i < 16; i++)
        {
           iRet = astTLVInfo[i].construct();
           if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
              return iRet;
        }
        return iRet;
    }
    /// <summary>
    /// Only the first size bytes of the caller's array are used; buffer and usedSize change only on
    /// success, so a failed pack leaves usedSize as it was even if bytes were written.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer,int size, ref int usedSize, UInt32 cutVer)
    {
      if(buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
          return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

      TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
      TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
     
     if(iRet==TdrError.ErrorType.TDR_NO_ERROR)
     {
        buffer = destBuf.getBeginPtr();
        usedSize = destBuf.getUsedSize();
     }
    return iRet;	 
    }
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      // A cutVer of 0, or one above CURRVERSION, becomes 1; since BASEVERSION is also 1, that
      // value passes the lower bound.
      if( cutVer == 0 ||  CURRVERSION < cutVer ) cutVer = CURRVERSION;
      if( BASEVERSION > cutVer)
      return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
if((iRet = destBuf.writeInt32(iSeatID)) != TdrError.ErrorType.TDR_NO_ERROR)
           return iRet;
if((iRet = destBuf.writeInt32(iRatio)) != TdrError.ErrorType.TDR_NO_ERROR)
           return iRet;
if((iRet = destBuf.writeInt32(iStage)) != TdrError.ErrorType.TDR_NO_ERROR)
           return iRet;
// The card count is written before its range is checked, so a count of 30 fails after the 16 bytes
// of scalars are already written.
if((iRet = destBuf.writeInt32(iCardsNum)) != TdrError.ErrorType.TDR_NO_ERROR)
           return iRet;
    if( 0 > iCardsNum  )
           return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

    if( 25 < iCardsNum  )
           return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    if(Cards.Length < iCardsNum)
        return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
// For example, iCardsNum 2 writes Cards[0] and Cards[1] as two Int32 values, giving 16 + 8 = 24
// bytes before the Int16 nTLVNum.
for (Int32 i0=0; i0<iCardsNum; ++ i0)
    {
if((iRet = destBuf.writeInt32(Cards[i0])) != TdrError.ErrorType.TDR_NO_ERROR)
           return iRet;
    }
if((iRet = destBuf.writeInt16(nTLVNum)) != TdrError.ErrorType.TDR_NO_ERROR)
           return iRet;
    if( 0 > nTLVNum  )
           return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

    if( 16 < nTLVNum  )
           return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

    // Same pattern as the cards: the count is written, its range is checked, then the first
    // nTLVNum units are packed in order.
    if(astTLVInfo.Length < nTLVNum)
        return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
for (Int32 i0=0; i0<nTLVNum; ++ i0)
    {
if((iRet = astTLVInfo[i0].pack(ref destBuf, cutVer)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
    }

    return iRet;
    }
    public UInt32 getMaxNetSize()
    {
       // A fixed upper bound given to callers; it does not depend on the current field values.
       return 166838;
    }
 
    public TdrError.ErrorType unpack(ref byte[] buffer,int size, ref int usedSize, UInt32 cutVer)
    {
       if(buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
          return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

       TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
       TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
       // usedSize is set even on failure, showing how far reading got.
       usedSize = srcBuf.getUsedSize(); 
       return iRet;
    }
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
    
      if( cutVer == 0 ||  CURRVERSION < cutVer ) cutVer = CURRVERSION;
      if( BASEVERSION > cutVer)
      return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
if((iRet = srcBuf.readInt32(ref iSeatID)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
if((iRet = srcBuf.readInt32(ref iRatio)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
if((iRet = srcBuf.readInt32(ref iStage)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
if((iRet = srcBuf.readInt32(ref iCardsNum)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
    if( 0 > iCardsNum  )
           return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

    if( 25 < iCardsNum  )
           return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    // Cards is replaced with an array of exactly iCardsNum only when the current one is too small;
    // it never shrinks, so values past the count stay in place and are ignored.
    if (Cards.Length < iCardsNum)
    {
       Cards = new Int32[iCardsNum];
    }
for (Int32 i0=0; i0<iCardsNum; ++ i0)
    {
if((iRet = srcBuf.readInt32(ref Cards[i0])) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
    }
if((iRet = srcBuf.readInt16(ref nTLVNum)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
    if( 0 > nTLVNum  )
           return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

    if( 16 < nTLVNum  )
           return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    // The TLV array also only grows, and units past nTLVNum keep their earlier contents.
    if (astTLVInfo.Length < nTLVNum)
    {
       astTLVInfo = new TSOTLVUNIT[nTLVNum];
       for (int j=0; j<nTLVNum; j++)
       {
            astTLVInfo[j] = new TSOTLVUNIT();
       }
    }
for (Int32 i0=0; i0<nTLVNum; ++ i0)
    {
if((iRet = astTLVInfo[i0].unpack(ref srcBuf, cutVer)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
    }

    return iRet;
    }
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) 
    {
       if(buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0))
          return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

       TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
       TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
       usedSize = srcBuf.getUsedSize(); 
       return iRet;
    }
    
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
	// load turns off the buffer's endian handling before it reads anything; unpack makes no such
	// call.
	srcBuf.disableEndian();     
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
      
      if( cutVer == 0 ||  CURRVERSION < cutVer ) cutVer = CURRVERSION;
      if( BASEVERSION > cutVer)
      return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;      
      
      if ((iRet = srcBuf.readInt32(ref iSeatID)) != TdrError.ErrorType.TDR_NO_ERROR)
    return iRet;
      if ((iRet = srcBuf.readInt32(ref iRatio)) != TdrError.ErrorType.TDR_NO_ERROR)
    return iRet;
      if ((iRet = srcBuf.readInt32(ref iStage)) != TdrError.ErrorType.TDR_NO_ERROR)
    return iRet;
      if ((iRet = srcBuf.readInt32(ref iCardsNum)) != TdrError.ErrorType.TDR_NO_ERROR)
    return iRet;
    // load does not use iCardsNum to size the layout: it makes sure there are 25 slots and reads
    // all 25, so 16 bytes of scalars and 100 bytes of cards come before nTLVNum.
    if (Cards.Length < 25)
    {
       Cards = new Int32[25];
    }
for (Int32 i0=0; i0<25; ++ i0)
    {
if((iRet = srcBuf.readInt32(ref Cards[i0])) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
    }
      if ((iRet = srcBuf.readInt16(ref nTLVNum)) != TdrError.ErrorType.TDR_NO_ERROR)
    return iRet;
// In the same way, all 16 TLV units are read whatever nTLVNum holds.
if (astTLVInfo.Length < 16)
{
   astTLVInfo = new TSOTLVUNIT[16];
   for (int j=0; j<16; j++)
   {
        astTLVInfo[j] = new TSOTLVUNIT();
   }
 }
for (Int32 i0=0; i0<16; ++ i0)
    {
      if(( iRet = astTLVInfo[i0].load(ref srcBuf, cutVer)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
}

    return iRet;
    }
    /// <summary>
    /// Renders into a new text buffer and returns its string even when rendering stopped on an
    /// error.
    /// </summary>
    public TdrError.ErrorType visualize(ref string buffer, int indent, char separator)
    {
      TdrVisualBuf destBuf = new TdrVisualBuf();
      TdrError.ErrorType iRet = visualize(ref destBuf, indent, separator);
      buffer = destBuf.getVisualBuf();
      return iRet;
    }
    public TdrError.ErrorType visualize(ref TdrVisualBuf destBuf, int indent, char separator)
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
if((iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iSeatID]", "{0:d}", iSeatID)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;

if((iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iRatio]", "{0:d}", iRatio)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;

if((iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iStage]", "{0:d}", iStage)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;

if((iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[iCardsNum]", "{0:d}", iCardsNum)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
    // Each count is checked only after it is printed, so an out-of-range value still shows up in
    // the text before the error is returned.
    if( 0 > iCardsNum  )
           return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

    if( 25 < iCardsNum  )
           return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
// After the array header, the cards are written one after another with no separator between them;
// a single separator follows the last card.
if((iRet = TdrBufUtil.printArray(ref destBuf, indent, separator, "[Cards]", iCardsNum)) != TdrError.ErrorType.TDR_NO_ERROR)
	return iRet;

for (Int32 i0=0; i0<iCardsNum; ++ i0)
    {
if((iRet = destBuf.sprintf("{0:d}", Cards[i0])) != TdrError.ErrorType.TDR_NO_ERROR)
	return iRet;

    }

if((iRet = destBuf.sprintf("{0}", separator)) != TdrError.ErrorType.TDR_NO_ERROR)
	return iRet;

if((iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[nTLVNum]", "{0:d}", nTLVNum)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;

    if( 0 > nTLVNum  )
           return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

    if( 16 < nTLVNum  )
           return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

for (Int32 i0=0; i0<nTLVNum; ++ i0)
    {
// Null slots are skipped, and no header line is printed for them.
if ( astTLVInfo[i0] == null)
continue;
      if((iRet = TdrBufUtil.printVariable(ref destBuf, indent, separator, "[astTLVInfo]", i0, true)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
     // A negative indent is passed to nested units unchanged; a non-negative one goes one level
     // deeper for each unit.
     if(indent < 0)
      {
      if((iRet = astTLVInfo[i0].visualize(ref destBuf, indent, separator)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
}
     else
      {
      if((iRet = astTLVInfo[i0].visualize(ref destBuf, indent+1, separator)) != TdrError.ErrorType.TDR_NO_ERROR)
         return iRet;
    }
}
    return iRet;
    }
    
    /// <summary>
    /// Checks only the buffer bounds and then calls the overload below, which reports that no size
    /// information is set, whatever the data.
    /// </summary>
    public TdrError.ErrorType getSizeInfo(byte[] buffer, int size, ref UInt32 sizeInfo)
    {
    if(buffer.GetLength(0)==0|| size > buffer.GetLength(0))
      return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    
    TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
    TdrError.ErrorType iRet = getSizeInfo(srcBuf, ref sizeInfo);
    return iRet;
    }
    
    public TdrError.ErrorType getSizeInfo(TdrReadBuf srcBuf, ref UInt32 sizeInfo)
    {
    return TdrError.ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO;
    }    
    }
 }
