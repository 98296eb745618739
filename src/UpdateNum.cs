/*
 * Shows a long count on a label with thousands separators and can animate it toward a new value
 * over timeMax seconds. Init sets the shown value without animation. SetCount either applies the
 * value at once (bJump false) or starts a timed interpolation that Update advances every frame
 * until the deadline, when the exact target is shown.
 */
using UnityEngine;
using System.Globalization;

public class UpdateNum : MonoBehaviour {
    public UILabel crtCount;
    public float timeMax;
    long _countTo;
    long _countFrom;
    long _countCrt;
    float _timeTo=0;
    bool _isJump = false;
    public UpdateNum()
    {        
    }
    public void Init(long count)
    {
        // Invariant "{0:n}" appends two decimals, for example 1234567 becomes "1,234,567.00";
        // cutting at the '.' leaves "1,234,567".
        crtCount.text = string.Format(CultureInfo.InvariantCulture, "{0:n}", count);
        crtCount.text = crtCount.text.Substring(0, crtCount.text.IndexOf('.'));
        _countCrt = count;
    }
    public void SetCount(long count,bool bJump=true)
    {
        _countTo = count;
        // Starts from the value currently shown, so a call during an animation continues from the
        // intermediate number.
        _countFrom = _countCrt;
        _timeTo = Time.time + timeMax;
        _isJump = bJump;
        if (!_isJump)
        {
            _countCrt = count;
            crtCount.text = string.Format(CultureInfo.InvariantCulture, "{0:n}", _countCrt);
            crtCount.text = crtCount.text.Substring(0, crtCount.text.IndexOf('.'));
        }
    }
    void Update()
    {
       if (_isJump)
        {
            // t rises from 0 to 1 as the deadline nears, and Mathf.Lerp clamps it. Example: from 0
            // to 1000 with timeMax 2, at 0.5 seconds t is 0.25 and 250 is shown.
            _countCrt = (long)Mathf.Lerp(_countFrom, _countTo, 1 - ((_timeTo - Time.time) / timeMax));
            crtCount.text = string.Format(CultureInfo.InvariantCulture, "{0:n}", _countCrt);
            crtCount.text = crtCount.text.Substring(0, crtCount.text.IndexOf('.'));
            // Past the deadline the exact target replaces the interpolated value, which was
            // computed in float and truncated.
            if(Time.time>_timeTo)
            {
                _isJump = false;
                crtCount.text = string.Format(CultureInfo.InvariantCulture, "{0:n}", _countTo);
                crtCount.text = crtCount.text.Substring(0, crtCount.text.IndexOf('.'));
            }
        }
    }
}
