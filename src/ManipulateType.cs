/// <summary>
/// Operation codes 100 and 101 select get or set data.
/// </summary>
public enum ManipulateType
{
	GetData = 100,
	SetData = 101,
}
