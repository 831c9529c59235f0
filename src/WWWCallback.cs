using UnityEngine;

/// <summary>
/// GameWWW.WWW finished: result 0 is success (www then holds the reply), btime/etime the game time at
/// its start and end.
/// </summary>
public delegate void WWWCallback(int result, float btime, float etime, float delaytime, WWW www, object arg);
