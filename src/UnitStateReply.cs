/*
 * Encodes and decodes a unit's state, made of four strings, one flag and a long run of integers of
 * mixed widths, through the CDSMessageBody _encode and _decode overrides. _encode pushes each
 * field into CDSMessageData with the WriteDate overload for its type. _decode pulls the fields
 * back in the same sequence with the matching Read call. A mismatch in either list misaligns every
 * field after it.
 */
using System;

public class UnitStateReply : CDSMessageBody
{

    public short Kind = 57;
    public ushort Skin = 76;
    public string DisplayName = string.Empty;
    public ulong Serial = 220;
    public uint Rate = 158;
    public uint Volume = 203;
    public long UnitUid;
    public ulong OwnerUid = 51;
    public string Notes = string.Empty;
    public long Bias = 19;
    public short NextKind = 174;
    public uint Radius = 192;
    public ushort Mask = 72;
    public int Offset = 173;
    public uint Lifetime = 3;
    public uint Stamp = 205;
    public bool IsEnabled;
    public long Delta = 118;
    public ulong SourceUid = 168;
    public string Caption = string.Empty;
    public long Margin = 105;
    public ulong Threshold = 11;
    public uint MaxHp = 138;
    public uint MaxTp = 63;
    public ulong Epoch = 201;
    public short Tilt = 7;
    public int Steps = 1;
    public ushort Flags = 83;
    public ulong Cooldown = 102;
    public int Phase = 253;

    public UnitStateReply()
    {
        // Command 1011 sets this reply apart from the other replies here, which use 1012.
        // Sub-command 29 picks it out within that command.
        cmd = 1011;
        sCmd = 29;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        msg.WriteDate(Kind);
        msg.WriteDate(Skin);
        _writeString(msg, DisplayName);
        // A ulong goes out as the long with the same eight bytes.
        msg.WriteDate((long)Serial);
        msg.WriteDate(Rate);
        msg.WriteDate(Volume);
        // UnitUid is already a signed long, so unlike Serial and OwnerUid it needs no cast. It is
        // 0 until assigned, because the field has no initializer.
        msg.WriteDate(UnitUid);
        msg.WriteDate((long)OwnerUid);
        _writeString(msg, Notes);
        msg.WriteDate(Bias);
        msg.WriteDate(NextKind);
        msg.WriteDate(Radius);
        msg.WriteDate(Mask);
        msg.WriteDate(Offset);
        msg.WriteDate(Lifetime);
        msg.WriteDate(Stamp);
        // IsEnabled is the only flag, sent as one byte with 1 for true and 0 for false.
        msg.WriteDate((byte)(IsEnabled ? 1 : 0));
        msg.WriteDate(Delta);
        msg.WriteDate((long)SourceUid);
        _writeString(msg, Caption);
        msg.WriteDate(Margin);
        msg.WriteDate((long)Threshold);
        msg.WriteDate(MaxHp);
        msg.WriteDate(MaxTp);
        msg.WriteDate((long)Epoch);
        msg.WriteDate(Tilt);
        msg.WriteDate(Steps);
        msg.WriteDate(Flags);
        msg.WriteDate((long)Cooldown);
        msg.WriteDate(Phase);
    }

    protected override void _decode(CDSMessageData msg)
    {
        Kind = msg.ReadInt16();
        Skin = msg.ReadUInt16();
        DisplayName = _readString(msg);
        // The 8 bytes written as a signed long are read back unsigned. This gives back the value
        // that was encoded.
        Serial = msg.ReadUInt64();
        Rate = msg.ReadUInt32();
        Volume = msg.ReadUInt32();
        // UnitUid is read signed to match its signed write. OwnerUid on the next line is read
        // unsigned to undo the long cast in _encode.
        UnitUid = msg.ReadInt64();
        OwnerUid = msg.ReadUInt64();
        Notes = _readString(msg);
        Bias = msg.ReadInt64();
        NextKind = msg.ReadInt16();
        Radius = msg.ReadUInt32();
        Mask = msg.ReadUInt16();
        Offset = msg.ReadInt32();
        Lifetime = msg.ReadUInt32();
        Stamp = msg.ReadUInt32();
        // Any nonzero byte makes IsEnabled true.
        IsEnabled = msg.ReadByte() != 0;
        Delta = msg.ReadInt64();
        SourceUid = msg.ReadUInt64();
        Caption = _readString(msg);
        Margin = msg.ReadInt64();
        Threshold = msg.ReadUInt64();
        MaxHp = msg.ReadUInt32();
        MaxTp = msg.ReadUInt32();
        Epoch = msg.ReadUInt64();
        Tilt = msg.ReadInt16();
        Steps = msg.ReadInt32();
        Flags = msg.ReadUInt16();
        Cooldown = msg.ReadUInt64();
        // Phase is read last as an int, mirroring the final WriteDate in _encode.
        Phase = msg.ReadInt32();
    }
}
