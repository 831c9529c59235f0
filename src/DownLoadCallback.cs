using UnityEngine;

/// <summary>
/// A finished GameWWW.DownLoad; www is never null, its error tells a failure.
/// </summary>
public delegate void DownLoadCallback(WWW www, object arg);
