/// <summary>
/// The password variant of the input box.
/// </summary>
public class UIFrmInputPwd : UIFrmInputNum
{
}
