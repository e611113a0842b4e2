using System;

using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public enum VSSTResult
{
    VSSTResultSuccess,
    VSSTResultFailure,
    VSSTResultProgress,
    VSSTResultCancel
}

public delegate void    completionBlock(VSSTResult result, long time);
public delegate void    completionUpdateBlock(long time);

public class VSServerTime : MonoBehaviour 
{
	private static VSServerTime		_instance;
    public static VSServerTime instance {
        get {
            return _instance;
        }
    }

    /// <summary>
    /// The time server; a run or a test points it at a server of its own.
    /// </summary>
    public string url = "http://time.example/gettime.php";

    public const int kNoConnectionToServerTime = -99999999;

    private WWW _www;
    public bool isInit { get; private set; }

    completionBlock             initCallback;
    completionUpdateBlock       updateCallback;

    long _timeServer;

    void Awake()
	{
		if(_instance != null)
		{
			Destroy(this);
			return;
		}
		_instance = this;

        isInit = false;
	}

    /// <summary>
    /// Both callbacks are required; if either is null nothing starts and isInit stays false.
    /// </summary>
    public void init(completionBlock initCallback, completionUpdateBlock updateCallback)
    {
        if(initCallback == null || updateCallback == null)
            return;

        this.initCallback = initCallback;
        this.updateCallback = updateCallback;
       
       StartCoroutine(makeRequest());
       // Set as soon as the request starts, not when the answer arrives.
       isInit = true;
    }

    IEnumerator makeRequest()
    {
        _www = new WWW(url);
        yield return _www;
        
        // A null or empty error both count as success, if the body is a bare integer; it is
        // counted in seconds, since updateTime adds one each second. Any other body is a failure.
        if ((_www.error == null || (_www.error != null && _www.error.Length == 0)) && long.TryParse(_www.text, out _timeServer))
        {
            initCallback(VSSTResult.VSSTResultSuccess, _timeServer);

            // The first tick fires immediately, so updateCallback sees the server time plus one at
            // once.
            InvokeRepeating("updateTime", 0, 1);
        }
        else
        {
            initCallback(VSSTResult.VSSTResultFailure, kNoConnectionToServerTime);
        }
    }

    public void    updateTime()
    {
        _timeServer++;
        updateCallback(_timeServer);
    }
    
    public static string intTimeToString(long time)
    {
        // Hours aren't wrapped at 24: 3725 gives "01:02:05" and 90000 gives "25:00:00".
        long hours      = (time / (3600));
        long temp       = time - (hours * 3600);

	    long minutes    = (temp / 60);

        temp -=  (minutes * 60);
        long seconds = temp;

        return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
    }
}
