/// <summary>
/// What ApiWWW hands through GameWWW.DownLoad: the caller's argument and its ApiWWWCallback.
/// </summary>
public class WWWArg
{
    public object arg;
    public object callback;
}
