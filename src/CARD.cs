/// <summary>
/// A card face as shape and number.
/// </summary>
public class CARD
{
    public byte shape;
    public byte number;
}
