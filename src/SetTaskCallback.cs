/// <summary>
/// Reports a task-state change: the result and its text, the task id and the new state.
/// </summary>
public delegate void SetTaskCallback(int result, string resultdesc, int taskid, int taskstate);
