using UnityEngine;
using Xunit;

// UIManage and the screens, started as the host starts them and driven as a user would.
public class HallTests
{
    [Fact]
    public void LoginShowsTheLobby()
    {
        UIManage hall = HallFixture.Start();
        Assert.Equal(1, hall.GetFrmState<UIFrmBG>());
        Assert.Equal(1, hall.GetFrmState<UIFrmSystem>());
        Assert.Equal(1, hall.GetFrmState<UIFrmLaba>());
        Assert.Equal(1, hall.GetFrmState<UIFrmRoom>());
    }
}
