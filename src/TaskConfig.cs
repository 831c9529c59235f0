/*
 * Holds the task list and looks up one task by its TaskID.
 */
using System.Collections.Generic;

/// <summary>
/// 任务配置
/// </summary>
public class TaskConfig
{
    public List<Task> TaskList = new List<Task>();

    public Task GetTaskByID(int taskid)
    {
        return TaskList.Find(t => t.TaskID == taskid);
    }
}
