/*
 * Holds one chat-history record and serializes it to and from a CDSMessageData stream through the
 * _encode and _decode overrides of CDSMessageBody. _encode writes each field in a fixed order,
 * with strings going through the inherited _writeString and numbers through WriteDate. _decode
 * reads the fields back in the same order, using the reader that matches each field's width. The
 * two method bodies must be edited together: adding, removing or reordering a field on one side
 * only shifts every later field. Fields start at fixed defaults, and those defaults are sent as
 * they are unless a caller sets them first.
 */
using System;

public class ChatHistoryMessage : CDSMessageBody
{

    public string SenderName = String.Empty;
    public string MessageText = String.Empty;
    public short Channel = 71;
    public uint Index = 6;
    public ushort Color = 226;
    public long SentAt = 224;
    public ushort Emote = 110;
    public ulong ThreadId = 131;
    public string ReplyTo = String.Empty;
    public ushort Visibility = 88;
    public short Reaction = 7;
    public ushort Language = 105;
    public short Karma = 83;
    public long Duration = 67;
    public uint Revision = 84;
    public string Attachment = String.Empty;
    public uint Epoch = 46;
    public short Priority = 40;
    public string Signature = String.Empty;
    public long Latency = 30;
    public int Bucket = 223;
    public short Shard = 200;

    /// <summary>
    /// Sets the inherited cmd and sCmd pair for this body type; each message class here uses a
    /// different pair.
    /// </summary>
    public ChatHistoryMessage()
    {
        this.cmd = 1012;
        this.sCmd = 10;
    }

    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
        this._writeString(msg, this.SenderName);
        this._writeString(msg, this.MessageText);
        // WriteDate takes no explicit width, so C# picks the overload from the field's declared
        // type, and _decode must use the reader of that same type, such as ReadInt16 for a short
        // or ReadUInt32 for a uint.
        msg.WriteDate(this.Channel);
        msg.WriteDate(this.Index);
        msg.WriteDate(this.Color);
        msg.WriteDate(this.SentAt);
        msg.WriteDate(this.Emote);
        // ThreadId goes out as the long with the same eight bytes. All other 64-bit fields here are
        // already signed and are written directly.
        msg.WriteDate((long)this.ThreadId);
        this._writeString(msg, this.ReplyTo);
        msg.WriteDate(this.Visibility);
        msg.WriteDate(this.Reaction);
        msg.WriteDate(this.Language);
        msg.WriteDate(this.Karma);
        msg.WriteDate(this.Duration);
        msg.WriteDate(this.Revision);
        this._writeString(msg, this.Attachment);
        msg.WriteDate(this.Epoch);
        msg.WriteDate(this.Priority);
        this._writeString(msg, this.Signature);
        msg.WriteDate(this.Latency);
        msg.WriteDate(this.Bucket);
        msg.WriteDate(this.Shard);
    }

    protected override void _decode(CDSMessageData msg)
    {
        this.SenderName = this._readString(msg);
        this.MessageText = this._readString(msg);
        this.Channel = msg.ReadInt16();
        this.Index = msg.ReadUInt32();
        this.Color = msg.ReadUInt16();
        this.SentAt = msg.ReadInt64();
        this.Emote = msg.ReadUInt16();
        this.ThreadId = msg.ReadUInt64();
        this.ReplyTo = this._readString(msg);
        this.Visibility = msg.ReadUInt16();
        this.Reaction = msg.ReadInt16();
        this.Language = msg.ReadUInt16();
        this.Karma = msg.ReadInt16();
        this.Duration = msg.ReadInt64();
        this.Revision = msg.ReadUInt32();
        this.Attachment = this._readString(msg);
        this.Epoch = msg.ReadUInt32();
        this.Priority = msg.ReadInt16();
        this.Signature = this._readString(msg);
        this.Latency = msg.ReadInt64();
        this.Bucket = msg.ReadInt32();
        this.Shard = msg.ReadInt16();
    }
}
