/*
 * Serializes a body of twenty-four fields, three of them strings and two of them booleans, which
 * _encode writes and _decode reads in the same order; the constructor sets cmd to 1003 and sCmd to
 * 9. Each read must consume the type that was written at that position. Any change to one method's
 * sequence, or to a field's type, has to be mirrored in the other method.
 */
using System;

public class ItemListResponse : CDSMessageBody {
    public bool IsReady;
    public bool free_chair;
    public UInt64 door_id = 125;
    public UInt16 Index = 48;
    public Int16 Offset = 170;
    public string Title = string.Empty;
    public Int32 room_id = 133;
    public Int32 Height = 225;
    public Int32 Depth = 72;
    public Int64 Size = 244;
    public string Description = string.Empty;
    public UInt32 mac_address = 139;
    public UInt16 src_port = 94;
    public Int32 Weight = 190;
    public string Tag = string.Empty;
    public UInt32 mobileFlag = 20;
    public Int32 Cost = 118;
    public Int64 Bonus = 251;
    public Int64 ext_info = 65;
    public UInt16 cross = 118;
    /// <summary>
    /// lib_version is a UInt16 here, so the write in _encode and the ReadUInt16 in _decode must
    /// keep agreeing on that width for the fields after it to line up.
    /// </summary>
    public UInt16 lib_version = 187;
    public UInt64 Seed = 42;
    public Int64 machine_id = 106;
    public UInt64 Expiry = 177;

    public ItemListResponse() {
        cmd = 1003;
        sCmd = 9;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0) {

        // door_id, Seed and Expiry are UInt64 but are written as the Int64 with the same eight
        // bytes.
        msg.WriteDate((long)door_id);
        msg.WriteDate(Index);
        msg.WriteDate(Offset);
        _writeString(msg, Title);
        msg.WriteDate(room_id);
        msg.WriteDate(Height);
        msg.WriteDate(Depth);
        msg.WriteDate(Size);
        _writeString(msg, Description);
        msg.WriteDate(mac_address);
        msg.WriteDate(src_port);
        msg.WriteDate(Weight);
        _writeString(msg, Tag);
        msg.WriteDate(mobileFlag);
        msg.WriteDate(Cost);
        msg.WriteDate(Bonus);
        msg.WriteDate(ext_info);
        msg.WriteDate(cross);
        msg.WriteDate(lib_version);
        // IsReady and free_chair go out mid-stream as one byte each, 1 for true and 0 for false,
        // at the same positions where _decode reads them.
        msg.WriteDate((byte)((IsReady) ? 1 : 0));
        msg.WriteDate((long)Seed);
        msg.WriteDate(machine_id);
        msg.WriteDate((byte)((free_chair) ? 1 : 0));
        msg.WriteDate((long)Expiry);
    }

    protected override void _decode(CDSMessageData msg) {
        door_id = msg.ReadUInt64();
        Index = msg.ReadUInt16();
        Offset = msg.ReadInt16();
        Title = _readString(msg);
        room_id = msg.ReadInt32();
        Height = msg.ReadInt32();
        Depth = msg.ReadInt32();
        Size = msg.ReadInt64();
        Description = _readString(msg);
        mac_address = msg.ReadUInt32();
        src_port = msg.ReadUInt16();
        Weight = msg.ReadInt32();
        Tag = _readString(msg);
        mobileFlag = msg.ReadUInt32();
        Cost = msg.ReadInt32();
        Bonus = msg.ReadInt64();
        ext_info = msg.ReadInt64();
        cross = msg.ReadUInt16();
        lib_version = msg.ReadUInt16();
        // Any nonzero byte decodes as true, so a received 2 becomes true and is re-encoded as 1.
        IsReady = (msg.ReadByte() == 0) ? false : true;
        Seed = msg.ReadUInt64();
        machine_id = msg.ReadInt64();
        free_chair = (msg.ReadByte() == 0) ? false : true;
        Expiry = msg.ReadUInt64();
    }
}
