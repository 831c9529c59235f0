/// <summary>
/// A handler that takes one GameAwards value and returns nothing.
/// </summary>
public delegate void LoadImgFinish(GameAwards award);
