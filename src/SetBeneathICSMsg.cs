/// <summary>
/// Empty message type with only a parameterless constructor and no fields.
/// </summary>
public class SetBeneathICSMsg  
{
    public SetBeneathICSMsg(){

    }

}
