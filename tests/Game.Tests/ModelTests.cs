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
            Assert.False(string.IsNullOrEmpty((string)f.GetValue(GameString.cnString)), f.Name);
        }
    }

    [Fact]
    public void AchievementRowShowsTheTierOfThePlayersProgress()
    {
        Engine.Reset();
        UIAchicItem item = new GameObject("ach").AddComponent<UIAchicItem>();
        Engine.Wire(item);
        Desk.Players[0].GetAchieveByID(3).val = 50;

        item.Init(new Ach() { ID = 3 }, string.Empty);

        Assert.Equal("小有名气", Label(item, "lbTaskName"));
        Assert.Equal("累计胜利50局", Label(item, "lbTaskDesc"));
        Assert.Equal("奖励:5000金币", Label(item, "lbTaskPrizeVal"));
        Assert.Equal("进度:[ffff00]50/100[-]", Label(item, "lbTaskFinish"));
    }

    [Fact]
    public void VipRowShowsTheTierNameAndPerksOnePerLine()
    {
        Engine.Reset();
        GameObject go = new GameObject("vip");
        new GameObject("title").transform.parent = go.transform;
        new GameObject("body").transform.parent = go.transform;
        go.transform.Find("title").gameObject.AddComponent<UILabel>();
        go.transform.Find("body").gameObject.AddComponent<UILabel>();

        go.AddComponent<VipItem>().ShowItem(GameConfig.VipConfig.GetVip(5000));

        Assert.Equal("VIP2", Label(go.GetComponent<VipItem>(), "title"));
        Assert.Equal("每日领取更多VIP奖励\n专属VIP标志\n低保加倍", Label(go.GetComponent<VipItem>(), "body"));
    }

    static string Label(Component c, string child)
    {
        return c.transform.Find(child).GetComponent<UILabel>().text;
    }
}
