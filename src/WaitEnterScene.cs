/*
 * Holds a scene id together with a product id and price.
 */
using System;

public class WaitEnterScene
{
	public UInt32 SceneId;

	public string ProductID;

	public string Price;
}
