/*
 * Serializes one chat record. _encode writes the fields to a CDSMessageData in a fixed sequence,
 * and _decode reads them back in that same sequence, so both lists must change together. Three
 * strings sit between fixed-size fields, so the position of every later field depends on their
 * lengths.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

#region ChatRecordMessage
public class ChatRecordMessage : CDSMessageBody
{
	public uint ChatChannelId =90;
	public ulong ChatSenderId =34;
	public string ChatSenderName =string.Empty;
	public uint ChatReceiverId =233;
	public bool IsMuted;
	public long ChatSentTime =247;
	public short ChatEmoteIndex =151;
	public string ChatMessageText =string.Empty;
	public long ChatEditTime =168;
	public int ChatReadCount =177;
	public bool IsPinned;
	public int ChatReplyIndex =45;
	public ulong ChatThreadId =201;
	public long ChatReceivedTime =89;
	public bool IsDeleted;
	public bool IsEdited;
	public string ChatAttachment =string.Empty;
	public long ChatExpireTime =171;
	
	public ChatRecordMessage()
    {
        // Shares cmd 1006 with ResourceSyncMessage, which is told apart from this message by its
        // sCmd of 2 instead of 16.
        cmd = 1006;
        sCmd = 16;
    }
	
    protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
	{
	msg.WriteDate(ChatChannelId);
	// The sender id goes out as the long with the same eight bytes. ChatReceiverId is only a
	// four-byte uint.
	msg.WriteDate((long)ChatSenderId);
	_writeString(msg,ChatSenderName);
	msg.WriteDate(ChatReceiverId);
	msg.WriteDate(IsMuted?(byte)1:(byte)0);
	msg.WriteDate(ChatSentTime);
	msg.WriteDate(ChatEmoteIndex);
	_writeString(msg,ChatMessageText);
	msg.WriteDate(ChatEditTime);
	msg.WriteDate(ChatReadCount);
	msg.WriteDate(IsPinned?(byte)1:(byte)0);
	msg.WriteDate(ChatReplyIndex);
	// The thread id goes out the same way.
	msg.WriteDate((long)ChatThreadId);
	msg.WriteDate(ChatReceivedTime);
	msg.WriteDate(IsDeleted?(byte)1:(byte)0);
	msg.WriteDate(IsEdited?(byte)1:(byte)0);
	_writeString(msg,ChatAttachment);
	msg.WriteDate(ChatExpireTime);
	}

	protected override void _decode(CDSMessageData msg)
	{
	ChatChannelId = msg.ReadUInt32();
	ChatSenderId = msg.ReadUInt64();
	ChatSenderName = _readString(msg);
	// Must be read as uint to match the uint write. A wider read would take bytes that belong to
	// IsMuted and shift every later field.
	ChatReceiverId = msg.ReadUInt32();
	IsMuted = msg.ReadByte()==0?false:true;
	ChatSentTime = msg.ReadInt64();
	ChatEmoteIndex = msg.ReadInt16();
	ChatMessageText = _readString(msg);
	ChatEditTime = msg.ReadInt64();
	ChatReadCount = msg.ReadInt32();
	IsPinned = msg.ReadByte()==0?false:true;
	ChatReplyIndex = msg.ReadInt32();
	ChatThreadId = msg.ReadUInt64();
	ChatReceivedTime = msg.ReadInt64();
	// IsDeleted and IsEdited are neighbouring one-byte flags. Swapping them on only one side would
	// not shift any offsets, but it would silently exchange their values.
	IsDeleted = msg.ReadByte()==0?false:true;
	IsEdited = msg.ReadByte()==0?false:true;
	ChatAttachment = _readString(msg);
	ChatExpireTime = msg.ReadInt64();
	}
}
#endregion ChatRecordMessage..cs
