/// <summary>
/// VIP 等级(配置行)
/// </summary>
public class Vip
{
    public int VipLevel;    //等级, 0 不是VIP
    public string VipName;  //名称
    public int MinVal;      //积分下限(含)
    public int MaxVal;      //积分上限(不含)
    public string Desc;     //特权说明, '|' 换行
}
