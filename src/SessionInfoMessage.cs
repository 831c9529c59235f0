using System;

/// <summary>
/// Session info body with command 1011, sub-command 2. _encode and _decode must list the fields in
/// the same order with the same widths.
/// </summary>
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

    public SessionInfoMessage()
    {
        this.cmd = 1011;
        this.sCmd = 2;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        msg.WriteDate((Int16)this.Version);
        // AccountId, SessionId, ClientTicks and Nonce go out as the long with the same eight bytes.
        // _decode reads them back as unsigned 64-bit values.
        msg.WriteDate((long)this.AccountId);
        msg.WriteDate((long)this.SessionId);
        msg.WriteDate((UInt16)this.Region);
        msg.WriteDate((Int64)this.LockedUntil);
        // IsEnabled is written as a single byte, 1 or 0, between LockedUntil and Channel rather
        // than where the field is declared.
        msg.WriteDate((byte)(this.IsEnabled ? 1 : 0));
        msg.WriteDate((UInt16)this.Channel);
        msg.WriteDate((Int16)this.Quality);
        msg.WriteDate((Int32)this.RetryCount);
        msg.WriteDate((long)this.ClientTicks);
        msg.WriteDate((UInt32)this.Sequence);
        msg.WriteDate((long)this.Nonce);
        msg.WriteDate((Int16)this.Platform);
        // Each string uses the base class's string format. UserName sits between Platform and
        // ClientPort, and DeviceToken between ClientPort and Build, so these reads depend on
        // _readString consuming exactly what _writeString produced.
        this._writeString(msg, this.UserName);
        msg.WriteDate((UInt16)this.ClientPort);
        this._writeString(msg, this.DeviceToken);
        msg.WriteDate((UInt16)this.Build);
        msg.WriteDate((Int32)this.Tier);
    }

    protected override void _decode(CDSMessageData msg)
    {
        this.Version = (Int16)msg.ReadInt16();
        this.AccountId = (UInt64)msg.ReadUInt64();
        this.SessionId = (UInt64)msg.ReadUInt64();
        this.Region = (ushort)msg.ReadUInt16();
        this.LockedUntil = (Int64)msg.ReadInt64();
        // Any nonzero byte reads as true, not just 1.
        this.IsEnabled = msg.ReadByte() == 0 ? false : true;
        this.Channel = (UInt16)msg.ReadUInt16();
        this.Quality = (Int16)msg.ReadInt16();
        this.RetryCount = (Int32)msg.ReadInt32();
        this.ClientTicks = (UInt64)msg.ReadUInt64();
        this.Sequence = (UInt32)msg.ReadUInt32();
        this.Nonce = (UInt64)msg.ReadUInt64();
        this.Platform = (Int16)msg.ReadInt16();
        this.UserName = this._readString(msg);
        this.ClientPort = (ushort)msg.ReadUInt16();
        this.DeviceToken = this._readString(msg);
        this.Build = (ushort)msg.ReadUInt16();
        this.Tier = (Int32)msg.ReadInt32();
    }
}
