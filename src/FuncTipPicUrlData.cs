/// <summary>
/// A part of a PC notice in Common.xml. No script reads its content.
/// </summary>
public class FuncTipPicUrlData
{
}
