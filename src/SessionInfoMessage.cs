/*
 * Holds session and client details and serializes them for a CDSMessageBody, with _encode writing
 * fields in one fixed order and _decode reading them in the same order. Strings pass through the
 * inherited _writeString and _readString, and numbers pass through WriteDate and the typed
 * readers. The single flag, IsEnabled, travels as one byte. Fields keep their defaults when not
 * set, so an unset instance still encodes a complete body.
 */
using System;

public class SessionInfoMessage : CDSMessageBody
{

    public bool IsEnabled;
    public short Version = 132;
    public ulong AccountId = 60;
    public ulong SessionId = 66;
    public ushort Region = 105;
    public long LockedUntil = 51;
    public ushort Channel = 194;
    public short Quality = 14;
    public int RetryCount = 102;
    public ulong ClientTicks = 177;
    public uint Sequence = 60;
    public ulong Nonce = 15;
    public short Platform = 101;
    public string UserName = String.Empty;
    public ushort ClientPort = 141;
    public string DeviceToken = String.Empty;
    public ushort Build = 244;
    public int Tier = 14;

    /// <summary>
    /// Sets the inherited cmd and sCmd values that identify this body type.
    /// </summary>
    public SessionInfoMessage()
    {
        this.cmd = 1011;
        this.sCmd = 2;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        msg.WriteDate(this.Version);
        // AccountId, SessionId, ClientTicks and Nonce go out as the long with the same eight bytes.
        // _decode reads them back as unsigned 64-bit values.
        msg.WriteDate((long)this.AccountId);
        msg.WriteDate((long)this.SessionId);
        msg.WriteDate(this.Region);
        msg.WriteDate(this.LockedUntil);
        // IsEnabled is written as 1 or 0, and _decode treats any nonzero byte as true.
        msg.WriteDate((byte)(this.IsEnabled ? 1 : 0));
        msg.WriteDate(this.Channel);
        msg.WriteDate(this.Quality);
        msg.WriteDate(this.RetryCount);
        msg.WriteDate((long)this.ClientTicks);
        msg.WriteDate(this.Sequence);
        msg.WriteDate((long)this.Nonce);
        msg.WriteDate(this.Platform);
        this._writeString(msg, this.UserName);
        msg.WriteDate(this.ClientPort);
        this._writeString(msg, this.DeviceToken);
        msg.WriteDate(this.Build);
        msg.WriteDate(this.Tier);
    }

    protected override void _decode(CDSMessageData msg)
    {
        this.Version = msg.ReadInt16();
        this.AccountId = msg.ReadUInt64();
        this.SessionId = msg.ReadUInt64();
        this.Region = msg.ReadUInt16();
        this.LockedUntil = msg.ReadInt64();
        this.IsEnabled = msg.ReadByte() == 0 ? false : true;
        this.Channel = msg.ReadUInt16();
        this.Quality = msg.ReadInt16();
        this.RetryCount = msg.ReadInt32();
        this.ClientTicks = msg.ReadUInt64();
        this.Sequence = msg.ReadUInt32();
        this.Nonce = msg.ReadUInt64();
        this.Platform = msg.ReadInt16();
        // UserName and DeviceToken sit between numeric fields, so _readString has to consume
        // exactly what _writeString produced for the later fields to line up.
        this.UserName = this._readString(msg);
        this.ClientPort = msg.ReadUInt16();
        this.DeviceToken = this._readString(msg);
        this.Build = msg.ReadUInt16();
        this.Tier = msg.ReadInt32();
    }
}
