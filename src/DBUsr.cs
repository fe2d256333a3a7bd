/*
 * Keeps the player's level in PlayerPrefs under "lev", loaded once with default 1, while gold and
 * remaining seconds live in memory only.
 */
using UnityEngine;

public class DBUsr
{

    private bool isFinishInit = false;

    public void init()
    {
        if (!isFinishInit)
        {
            isFinishInit = true;
            _lev = PlayerPrefs.GetInt("lev", 1);
        }
    }

    private int _lev;
    public int lev { get {
            init();
            return _lev;
        } 
        set {
            _lev = value;
            // Caps the stored level at 8, the highest Lev in the config table; lower values are
            // stored unchanged.
            _lev = _lev > 8 ? 8 : _lev;
            PlayerPrefs.SetInt("lev", _lev);
        } 
    }

    public int gold;
    public int leftTime;



}
