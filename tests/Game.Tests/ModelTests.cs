using System.Reflection;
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
}
