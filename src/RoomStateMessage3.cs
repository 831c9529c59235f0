/*
 * Serializes a room state record holding six strings among fixed-size fields. _encode and _decode
 * walk the same field sequence, so any change must be applied to both. Booleans travel as 1 or 0,
 * and ulong ids travel through a long cast.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

#region RoomStateMessage3
public class RoomStateMessage3 : CDSMessageBody
{
	public ushort RoomMapId =169;
	public ulong RoomInstanceId =102;
	public bool IsRoomPrivate;
	public int RoomPlayerCount =16;
	public short RoomDifficulty =159;
	public short RoomWeather =98;
	public long RoomStartTime =237;
	public long RoomEndTime =44;
	public int RoomMaxPlayers =101;
	public int RoomMinLevel =210;
	public string RoomHostName =string.Empty;
	public bool IsRoomLocked;
	public int RoomTimeLimit =237;
	public string RoomName =string.Empty;
	public string RoomDescription =string.Empty;
	public ulong RoomOwnerId =183;
	public string RoomRuleText =string.Empty;
	public ulong RoomSeedId =139;
	public long RoomLastUpdateTime =53;
	public string RoomNotice =string.Empty;
	
	public RoomStateMessage3()
    {
        // Uses cmd 1002 with sCmd 8; AccountDetailMessage and ItemUseMessage use the same cmd with
        // sCmd 18 and 12.
        cmd = 1002;
        sCmd = 8;
    }
	
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
	msg.WriteDate(RoomMapId);
	// RoomInstanceId, RoomOwnerId and RoomSeedId go out as the long with the same eight bytes.
	msg.WriteDate((long)RoomInstanceId);
	msg.WriteDate(IsRoomPrivate?(byte)1:(byte)0);
	msg.WriteDate(RoomPlayerCount);
	msg.WriteDate(RoomDifficulty);
	msg.WriteDate(RoomWeather);
	msg.WriteDate(RoomStartTime);
	msg.WriteDate(RoomEndTime);
	msg.WriteDate(RoomMaxPlayers);
	msg.WriteDate(RoomMinLevel);
	_writeString(msg,RoomHostName);
	msg.WriteDate(IsRoomLocked?(byte)1:(byte)0);
	msg.WriteDate(RoomTimeLimit);
	// RoomName and RoomDescription are consecutive strings, so the decoder finds the description
	// only after consuming the full length of the name.
	_writeString(msg,RoomName);
	_writeString(msg,RoomDescription);
	msg.WriteDate((long)RoomOwnerId);
	_writeString(msg,RoomRuleText);
	msg.WriteDate((long)RoomSeedId);
	msg.WriteDate(RoomLastUpdateTime);
	_writeString(msg,RoomNotice);
	}

	protected override void _decode(CDSMessageData msg)
	{
	RoomMapId = msg.ReadUInt16();
	RoomInstanceId = msg.ReadUInt64();
	// Any non-zero byte decodes as true, so only the byte 0 yields false.
	IsRoomPrivate = msg.ReadByte()==0?false:true;
	RoomPlayerCount = msg.ReadInt32();
	RoomDifficulty = msg.ReadInt16();
	RoomWeather = msg.ReadInt16();
	RoomStartTime = msg.ReadInt64();
	RoomEndTime = msg.ReadInt64();
	RoomMaxPlayers = msg.ReadInt32();
	RoomMinLevel = msg.ReadInt32();
	RoomHostName = _readString(msg);
	IsRoomLocked = msg.ReadByte()==0?false:true;
	RoomTimeLimit = msg.ReadInt32();
	RoomName = _readString(msg);
	RoomDescription = _readString(msg);
	// Reading as ulong returns the id written through the long cast with its bits intact; for
	// example, -1 comes back as 18446744073709551615.
	RoomOwnerId = msg.ReadUInt64();
	RoomRuleText = _readString(msg);
	RoomSeedId = msg.ReadUInt64();
	RoomLastUpdateTime = msg.ReadInt64();
	RoomNotice = _readString(msg);
	}
}
#endregion RoomStateMessage3..cs
