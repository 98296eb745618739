/*
 * Holds a shared default skin id and the same id as a flag string.
 */
using UnityEngine;

public class PublicDefine
{
	public const uint DefaultSkinId = 243040002;
	public const string DefaultSkinFlag = "243040002&0";
}
