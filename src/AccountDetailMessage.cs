/*
 * Holds one account record and converts it to and from a CDSMessageData. _encode writes each field
 * in a fixed sequence, and _decode reads them back in that same sequence. The two lists must
 * change together, or every read after the first mismatch lands on the wrong bytes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

#region AccountDetailMessage
public class AccountDetailMessage : CDSMessageBody
{
	public int AccountLevel =212;
	public long AccountCreatedTime =50;
	public ushort AccountRegion =142;
	public int AccountGold =64;
	public uint AccountDiamond =139;
	public bool IsVerified;
	public ulong AccountPrimaryId =49;
	public ulong AccountSecondaryId =12;
	public bool IsOnline;
	public int AccountExperience =175;
	public short AccountGender;
	public uint AccountTitleId =36;
	public bool IsBanned;
	public int AccountStatus =64;
	public long AccountLastLoginTime =128;
	public uint AccountSessionCount =224;
	public int AccountPrivilege =253;
	public string AccountNickname =string.Empty;
	public short AccountAvatarId =14;
	public long AccountLastSeenTime =94;
	
	public AccountDetailMessage()
    {
        // Shares cmd 1002 with ItemUseMessage and RoomStateMessage3, so sCmd 18 is the part that
        // singles out this message among the three.
        cmd = 1002;
        sCmd = 18;
    }
	
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
	msg.WriteDate(AccountLevel);
	msg.WriteDate(AccountCreatedTime);
	msg.WriteDate(AccountRegion);
	msg.WriteDate(AccountGold);
	msg.WriteDate(AccountDiamond);
	msg.WriteDate(IsVerified?(byte)1:(byte)0);
	// Both account ids go out as the long with the same eight bytes.
	msg.WriteDate((long)AccountPrimaryId);
	msg.WriteDate((long)AccountSecondaryId);
	msg.WriteDate(IsOnline?(byte)1:(byte)0);
	msg.WriteDate(AccountExperience);
	msg.WriteDate(AccountGender);
	msg.WriteDate(AccountTitleId);
	msg.WriteDate(IsBanned?(byte)1:(byte)0);
	msg.WriteDate(AccountStatus);
	msg.WriteDate(AccountLastLoginTime);
	msg.WriteDate(AccountSessionCount);
	msg.WriteDate(AccountPrivilege);
	// The nickname is the only variable-length field, so where AccountAvatarId and
	// AccountLastSeenTime sit depends on the nickname's encoded length.
	_writeString(msg,AccountNickname);
	msg.WriteDate(AccountAvatarId);
	msg.WriteDate(AccountLastSeenTime);
	}

	protected override void _decode(CDSMessageData msg)
	{
	AccountLevel = msg.ReadInt32();
	AccountCreatedTime = msg.ReadInt64();
	AccountRegion = msg.ReadUInt16();
	AccountGold = msg.ReadInt32();
	AccountDiamond = msg.ReadUInt32();
	// Any non-zero byte reads as true, so a byte of 2 from the wire also gives true; only 0 gives
	// false.
	IsVerified = msg.ReadByte()==0?false:true;
	// The ulong read undoes the long cast, so an id of 18446744073709551615 goes out as -1 and
	// comes back unchanged.
	AccountPrimaryId = msg.ReadUInt64();
	AccountSecondaryId = msg.ReadUInt64();
	IsOnline = msg.ReadByte()==0?false:true;
	AccountExperience = msg.ReadInt32();
	AccountGender = msg.ReadInt16();
	AccountTitleId = msg.ReadUInt32();
	IsBanned = msg.ReadByte()==0?false:true;
	AccountStatus = msg.ReadInt32();
	AccountLastLoginTime = msg.ReadInt64();
	AccountSessionCount = msg.ReadUInt32();
	AccountPrivilege = msg.ReadInt32();
	AccountNickname = _readString(msg);
	AccountAvatarId = msg.ReadInt16();
	AccountLastSeenTime = msg.ReadInt64();
	}
}
#endregion AccountDetailMessage.cs
