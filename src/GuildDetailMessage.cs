/*
 * Carries a guild record with seven strings mixed among numeric fields. _encode writes the fields
 * in a fixed sequence and _decode reads them in that same sequence. That sequence, not the order
 * in which the fields are declared, defines the layout on the wire. Changing one method without
 * the matching change to the other misreads every field after the change.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

#region GuildDetailMessage
public class GuildDetailMessage : CDSMessageBody
{
	public int GuildLevel =24;
	public string GuildName =string.Empty;
	public int GuildMemberCount =224;
	public string GuildLeaderName =string.Empty;
	public short GuildRank =171;
	public ulong GuildId =46;
	public string GuildMotto =string.Empty;
	public uint GuildFunds =170;
	public long GuildFoundedTime =20;
	public ulong GuildBaseMapId =69;
	public uint GuildTerritoryId =109;
	public bool IsGuildOpen;
	public int GuildWarCount =154;
	public short GuildAllianceIndex =59;
	public uint GuildHallLevel =81;
	public ulong GuildEventId =88;
	public int GuildMaxMembers =162;
	public bool IsRecruiting;
	public string GuildBulletin =string.Empty;
	public uint GuildActivity =112;
	public ulong GuildSeasonId =214;
	public uint GuildScore =181;
	public short GuildDuesRate =86;
	public string GuildWebsite =string.Empty;
	public string GuildLanguage =string.Empty;
	public ushort GuildIconId =177;
	public ushort GuildEmblemStyle =181;
	public long GuildLastActiveTime =102;
	
	public GuildDetailMessage()
    {
        // cmd 1005 is used by no other class in this set; sCmd 21 goes with it.
        cmd = 1005;
        sCmd = 21;
    }
	
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
	msg.WriteDate(GuildLevel);
	_writeString(msg,GuildName);
	msg.WriteDate(GuildMemberCount);
	_writeString(msg,GuildLeaderName);
	msg.WriteDate(GuildRank);
	// GuildId, GuildBaseMapId, GuildEventId and GuildSeasonId go out as the long with the same
	// eight bytes.
	msg.WriteDate((long)GuildId);
	_writeString(msg,GuildMotto);
	msg.WriteDate(GuildFunds);
	msg.WriteDate(GuildFoundedTime);
	msg.WriteDate((long)GuildBaseMapId);
	msg.WriteDate(GuildTerritoryId);
	msg.WriteDate(GuildWarCount);
	msg.WriteDate(GuildAllianceIndex);
	msg.WriteDate(GuildHallLevel);
	msg.WriteDate((long)GuildEventId);
	// IsGuildOpen is declared before GuildWarCount but is written after GuildEventId. The decoder
	// reads it at this same point, so reordering the field declarations would leave the layout
	// unchanged.
	msg.WriteDate(IsGuildOpen?(byte)1:(byte)0);
	msg.WriteDate(GuildMaxMembers);
	msg.WriteDate(IsRecruiting?(byte)1:(byte)0);
	_writeString(msg,GuildBulletin);
	msg.WriteDate(GuildActivity);
	msg.WriteDate((long)GuildSeasonId);
	msg.WriteDate(GuildScore);
	msg.WriteDate(GuildDuesRate);
	// GuildWebsite and GuildLanguage are back-to-back strings. _readString must consume the first
	// one fully before the second begins, so their relative order is fixed on both sides.
	_writeString(msg,GuildWebsite);
	_writeString(msg,GuildLanguage);
	msg.WriteDate(GuildIconId);
	msg.WriteDate(GuildEmblemStyle);
	msg.WriteDate(GuildLastActiveTime);
	}

	protected override void _decode(CDSMessageData msg)
	{
	GuildLevel = msg.ReadInt32();
	GuildName = _readString(msg);
	GuildMemberCount = msg.ReadInt32();
	GuildLeaderName = _readString(msg);
	GuildRank = msg.ReadInt16();
	// The ulong read restores ids above long.MaxValue. For example, 9223372036854775808 goes out
	// as long -9223372036854775808 and returns unchanged.
	GuildId = msg.ReadUInt64();
	GuildMotto = _readString(msg);
	GuildFunds = msg.ReadUInt32();
	GuildFoundedTime = msg.ReadInt64();
	GuildBaseMapId = msg.ReadUInt64();
	GuildTerritoryId = msg.ReadUInt32();
	GuildWarCount = msg.ReadInt32();
	GuildAllianceIndex = msg.ReadInt16();
	GuildHallLevel = msg.ReadUInt32();
	GuildEventId = msg.ReadUInt64();
	IsGuildOpen = msg.ReadByte()==0?false:true;
	GuildMaxMembers = msg.ReadInt32();
	IsRecruiting = msg.ReadByte()==0?false:true;
	GuildBulletin = _readString(msg);
	GuildActivity = msg.ReadUInt32();
	GuildSeasonId = msg.ReadUInt64();
	GuildScore = msg.ReadUInt32();
	GuildDuesRate = msg.ReadInt16();
	GuildWebsite = _readString(msg);
	GuildLanguage = _readString(msg);
	GuildIconId = msg.ReadUInt16();
	GuildEmblemStyle = msg.ReadUInt16();
	GuildLastActiveTime = msg.ReadInt64();
	}
}
#endregion GuildDetailMessage..cs
