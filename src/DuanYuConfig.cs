/*
 * Root object for the phrase list, deserialized into ConstString.DuanYuList.
 */
using System.Collections.Generic;

/// <summary>
/// 快捷聊天短语表(Resources/Config/DuanYu.xml)
/// </summary>
public class DuanYuConfig
{
    public List<DuanYuItem> duanyu = new List<DuanYuItem>();
}
