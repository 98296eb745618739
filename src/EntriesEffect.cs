/*
 * Shows one object of PtrObjects at a time and moves to the next every three seconds, wrapping
 * back to the first after the last.
 */
using UnityEngine;

public class EntriesEffect : MonoBehaviour
{
    const float DelateTime = 3.0f;
	
    public GameObject[] PtrObjects;
	
    private int _curIndex;
    private float _curTime;
	
    // Use this for initialization
    void Start()
    {
		_curIndex = 0;
		ShowEffect();
    }

	void ShowEffect()
	{
		for(int i = 0; i < PtrObjects.Length; ++i)
		{
			PtrObjects[i].SetActive(i == _curIndex);
		}
	}
	
    // Update is called once per frame
    void Update()
    {
		_curTime += Time.deltaTime;
		// The timer resets to zero, so any time past the three seconds is dropped.
		if(_curTime > DelateTime)
		{
			_curTime = 0.0f;
			++_curIndex;
			if(_curIndex >= PtrObjects.Length) _curIndex = 0;
			
			ShowEffect();
		}
	}
}
