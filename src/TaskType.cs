/// <summary>
/// 任务类型,值即任务编号(Task.TaskID)
/// </summary>
public enum TaskType
{
    /// <summary>
    /// Values are used as task ids; keep them in step with Task.TaskID.
    /// </summary>
    WriteNick = 1,      //修改昵称
    WriteHead = 2,      //上传头像
    WritePW = 3,        //修改密码
    WriteSign = 4,      //填写签名
    WriteUID = 5,       //绑定账号
    GoFirstCharge = 6,  //首次充值
    GoToStore = 7,      //逛商城
    GoPay = 8,          //去充值
    BuyKingHu = 9,      //购买王胡
    GetBaoXue = 10,     //送鲜花
    GetJiuYi = 11,      //使用喇叭
    GoGaoJi = 12,       //进入高级场
    SetMiMa = 13,       //创建包房
    SelVip = 14,        //成为VIP
}
