/*
 * Serialises a player profile snapshot as a message body, with cmd and sCmd set in the
 * constructor. _encode writes a leading Version int and then the profile fields to a
 * CDSMessageData, and _decode reads them back in the identical sequence, so the two methods must
 * change together. Four strings are spread through the stream, and everything after each one
 * depends on _readString consuming exactly what _writeString wrote. The wire order differs from
 * the declaration order: NeedRefresh is declared after DisplayName but goes out before it.
 */
using UnityEngine;

public class ProfileUpdateBody2: CDSMessageBody
{
	/// <summary>
	/// Version defaults to 2 and is the first value on the wire. _decode replaces it with whatever
	/// value arrives and does not compare it to 2.
	/// </summary>
	public int Version = 2;
	public ulong        CreatedAtTicks      = 34;
	public uint         Level               = 142;
	public long       LastActiveTime      = 206;
	public long       LastMatchTime       = 249;
	public long       CoinAmount          = 202;
	public uint         ExperiencePoints    = 96;
	public bool    IsOnline    ;
	public short        RankIndex           = 8;
	public ushort       ZoneId              = 83;
	public long         LastLoginTime       = 248;
	public ulong        AccountId           = 185;
	public string   DisplayName         = string.Empty;
	public bool    NeedRefresh      ;
	public long        WinCount            = 90;
	public string   Signature           = string.Empty;
	public uint         GuildId             = 16;
	public uint         FriendCount         = 32;
	public ushort       AvatarId            = 202;
	public uint         TitleId             = 111;
	public short        MedalCount          = 40;
	public long         LossCount           = 147;
	public long         DrawCount           = 56;
	public ulong        FirstSeenTime       = 172;
	public ulong        SessionId           = 251;
	public ushort       SkinId              = 187;
	public ushort    FrameId             = 108;
	public string   StatusText          = string.Empty;
	public ProfileUpdateBody2(){
		this.cmd = 0x3EB;
		this.sCmd = 0x9;
	}
	protected override void _encode( CDSMessageData msg, int uid = 0, int token = 0 ) {
		msg.WriteDate(Version);
		// Each ulong is sent as the long with the same eight bytes.
		msg.WriteDate((long)CreatedAtTicks);
		msg.WriteDate(Level);
		msg.WriteDate(LastActiveTime);
		msg.WriteDate(LastMatchTime);
		msg.WriteDate(CoinAmount);
		msg.WriteDate(ExperiencePoints);
		// IsOnline is sent as one byte, 1 or 0, and decoding treats any nonzero byte as true.
		msg.WriteDate((byte)(IsOnline ? 1:0));
		msg.WriteDate(RankIndex);
		msg.WriteDate(ZoneId);
		msg.WriteDate(LastLoginTime);
		// An AccountId of ulong.MaxValue goes out as long -1, while values below 2^63 keep their
		// number.
		msg.WriteDate((long)AccountId);
		msg.WriteDate((byte)(NeedRefresh ? 1:0));
		_writeString(msg, DisplayName);
		msg.WriteDate(WinCount);
		_writeString(msg, Signature);
		msg.WriteDate(GuildId);
		msg.WriteDate(FriendCount);
		msg.WriteDate(AvatarId);
		msg.WriteDate(TitleId);
		msg.WriteDate(MedalCount);
		msg.WriteDate(LossCount);
		msg.WriteDate(DrawCount);
		msg.WriteDate((long)FirstSeenTime);
		msg.WriteDate((long)SessionId);
		msg.WriteDate(SkinId);
		msg.WriteDate(FrameId);
		_writeString(msg, StatusText);
	}
	protected override void _decode( CDSMessageData msg ) {
		// Reading Version first keeps the stream aligned, so every later Read consumes the field
		// that _encode wrote at the same step.
		Version = msg.ReadInt32();
		CreatedAtTicks = msg.ReadUInt64();
		Level = msg.ReadUInt32();
		LastActiveTime = msg.ReadInt64();
		LastMatchTime = msg.ReadInt64();
		CoinAmount = msg.ReadInt64();
		ExperiencePoints = msg.ReadUInt32();
		IsOnline = msg.ReadByte() != 0;
		RankIndex = msg.ReadInt16();
		ZoneId = msg.ReadUInt16();
		LastLoginTime = msg.ReadInt64();
		AccountId = msg.ReadUInt64();
		NeedRefresh = msg.ReadByte() != 0;
		DisplayName = _readString(msg);
		WinCount = msg.ReadInt64();
		Signature = _readString(msg);
		GuildId = msg.ReadUInt32();
		FriendCount = msg.ReadUInt32();
		AvatarId = msg.ReadUInt16();
		TitleId = msg.ReadUInt32();
		// MedalCount is a short and LossCount a long, so their Read calls must keep these exact
		// widths to match the WriteDate overloads chosen from the field types.
		MedalCount = msg.ReadInt16();
		LossCount = msg.ReadInt64();
		DrawCount = msg.ReadInt64();
		FirstSeenTime = msg.ReadUInt64();
		SessionId = msg.ReadUInt64();
		SkinId = msg.ReadUInt16();
		FrameId = msg.ReadUInt16();
		StatusText = _readString(msg);
	}
}
