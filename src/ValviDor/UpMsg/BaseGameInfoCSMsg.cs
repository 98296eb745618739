/*
 * Empty message type in the ValviDor.UpMsg namespace, with no fields.
 */
namespace ValviDor.UpMsg
{
	public class BaseGameInfoCSMsg  
	{
		public BaseGameInfoCSMsg(){

    	}

    }
}
