/*
 * Fills one reward row with an icon, a description and an amount shown as "X" plus the given text,
 * loading the icon either by file name and URL through ImageProvider or from a local path.
 */
using UnityEngine;

public class ReceiveItem : MonoBehaviour 
{
    public UITexture Icon;
    public UILabel Description;
    public UILabel ItemNum;

    public void InitReceiveItem(string fileName, string url, string _description, string _itemNum)
    {

        ImageProvider.Instance.SetLoadItemImage(Icon, fileName, url);
           
        Description.text = _description;
        ItemNum.text = "X" + _itemNum;
        
    }
    public void SetOtherReceive(string PathAndfile,string _description, string _itemNum)
    {
        
        Logger.Log("PathAndFile:" +PathAndfile);
        // An empty path skips the load and leaves the icon's current texture.
        if (!PathAndfile.Equals(string.Empty))
        {
            ImageProvider.Instance.SetLocalImage(Icon, PathAndfile);
        }
       
        Description.text = _description;
        ItemNum.text = "X" + _itemNum;

    }


    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
