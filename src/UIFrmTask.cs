/*
 * Task list: Show makes one UITaskItem row for each TaskConfig entry, reusing rows from earlier
 * openings. SetTaskItemState later redraws the row of a single task.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务列表：每个任务一行 UITaskItem
/// </summary>
public class UIFrmTask : UIFrmBase
{
    [SerializeField]
    private Transform list;

    private List<UITaskItem> itemArr = new List<UITaskItem>();
    private const float ItemHeight = 90f;

    public override void Show()
    {
        base.Show();
        List<Task> tasks = GameConfig.TaskConfig.TaskList;
        for (int i = 0; i < tasks.Count; i++)
        {
            // A new row is created only when the list is longer than any earlier opening.
            if (i >= itemArr.Count)
            {
                GameObject go = Instantiate(Resources.Load("UIPrefabs/UITaskItem")) as GameObject;
                go.transform.parent = list;
                go.transform.localScale = Vector3.one;
                // Rows are stacked downward 90 units apart, so row index 3 sits at y = -270.
                go.transform.localPosition = new Vector3(0f, -i * ItemHeight, 0f);
                itemArr.Add(go.GetComponent<UITaskItem>());
            }
            itemArr[i].gameObject.SetActive(true);
            itemArr[i].Init(tasks[i]);
        }
        // Rows left over from a longer list are hidden, not destroyed.
        for (int i = tasks.Count; i < itemArr.Count; i++)
        {
            itemArr[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Redraws the row of that task.
    /// </summary>
    public void SetTaskItemState(Task t)
    {
        foreach (UITaskItem item in itemArr)
        {
            // Hidden rows are skipped because they are not part of the current list. Rows are
            // matched by TaskID, and every visible row that matches is refreshed.
            if (item.gameObject.activeSelf && item.GetTask().TaskID == t.TaskID)
            {
                item.RefItem(t);
            }
        }
    }

    public void sm_close_click()
    {
        Hide();
    }
}
