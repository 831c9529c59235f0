/// <summary>
/// Carries one server notice as a message body. The constructor sets cmd and sCmd, _encode writes
/// the fields to a CDSMessageData, and _decode reads them in the same order. IsPinned and IsRead
/// lead the stream, while IsUrgent, declared beside them, is written near the end, just before
/// ReadTime.
/// </summary>
public class ServerNoticeBody: CDSMessageBody
{
	public bool IsPinned           ;
	public bool IsRead;
	public bool IsUrgent;
	public int NoticeId           = 11;
	public long PublishTime  = 211;
	public ulong SenderUid      = 145;
	public int NoticeVersion        = 119;
	public short Priority = 98;
	public long ExpiryTime  = 204;
	public string Title = string.Empty;
	public int CategoryId        = 69;
	public string Content    = string.Empty;
	public long ReadTime        = 18;
	public ServerNoticeBody(){
		this.cmd = 1020;
		this.sCmd = 2;
	}
	protected override void _encode( CDSMessageData msg, int uid = 0, int token = 0) {
		// Each flag takes one byte, 1 or 0, and _decode treats any nonzero byte as true.
		msg.WriteDate((byte)(IsPinned ? 1:0));
		msg.WriteDate((byte)(IsRead ? 1:0));
		msg.WriteDate(NoticeId);
		msg.WriteDate(PublishTime);
		// SenderUid goes out as the long with the same eight bytes.
		msg.WriteDate((long)SenderUid);
		msg.WriteDate(NoticeVersion);
		msg.WriteDate(Priority);
		msg.WriteDate(ExpiryTime);
		_writeString( msg, Title );
		msg.WriteDate(CategoryId);
		_writeString( msg, Content );
		msg.WriteDate((byte)(IsUrgent ? 1:0));
		msg.WriteDate(ReadTime);
	}
	protected override void _decode( CDSMessageData msg ) {
		IsPinned = msg.ReadByte() != 0;
		IsRead = msg.ReadByte() != 0;
		NoticeId = msg.ReadInt32();
		PublishTime = msg.ReadInt64();
		SenderUid = msg.ReadUInt64();
		NoticeVersion = msg.ReadInt32();
		Priority = msg.ReadInt16();
		ExpiryTime = msg.ReadInt64();
		// Title and Content are the only variable-length fields, so CategoryId and every later
		// value depend on _readString consuming exactly what _writeString produced.
		Title = _readString( msg );
		CategoryId = msg.ReadInt32();
		Content = _readString( msg );
		IsUrgent = msg.ReadByte() != 0;
		ReadTime = msg.ReadInt64();
	}
}
