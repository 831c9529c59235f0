/*
 * Checks the data-driven display: GameString must fill every CNString field from its table, and an
 * achievement row must render its tier from the player's progress.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class ModelTests
{
    [Fact]
    public void GameStringInitFillsEveryFieldFromTheShippedTable()
    {
        GameString.Init();

        Assert.Equal("清一色", GameString.cnString.Hu_QingYiSe);
        foreach (FieldInfo f in typeof(CNString).GetFields())
        {
            // Reflection covers every public field, so a field added to CNString without table
            // text fails here, named in the assert message.
            Assert.False(string.IsNullOrEmpty((string)f.GetValue(GameString.cnString)), f.Name);
        }
    }

    [Fact]
    public void AchievementRowShowsTheTierOfThePlayersProgress()
    {
        Engine.Reset();
        UIAchicItem item = new GameObject("ach").AddComponent<UIAchicItem>();
        Engine.Wire(item);
        // Progress is set before Init, so the row is expected to show 50 against the tier limit of
        // 100.
        Desk.Players[0].GetAchieveByID(3).val = 50;

        item.Init(new Ach() { ID = 3 }, string.Empty);

        Assert.Equal("小有名气", Label(item, "lbTaskName"));
        Assert.Equal("累计胜利50局", Label(item, "lbTaskDesc"));
        Assert.Equal("奖励:5000金币", Label(item, "lbTaskPrizeVal"));
        Assert.Equal("进度:[ffff00]50/100[-]", Label(item, "lbTaskFinish"));
    }

    static string Label(Component c, string child)
    {
        return c.transform.Find(child).GetComponent<UILabel>().text;
    }
}
