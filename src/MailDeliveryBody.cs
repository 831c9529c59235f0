/// <summary>
/// Packs a mail record into a message body. The constructor sets cmd and sCmd, _encode writes every
/// field to a CDSMessageData, and _decode reads them back in exactly that order. Three strings,
/// SenderName, Subject and Footer, sit between fixed-width values, so each later field depends on
/// _readString consuming exactly what _writeString produced. The bools are declared together but go
/// out as single bytes spread among the numbers.
/// </summary>
public class MailDeliveryBody: CDSMessageBody
{
	public uint         MailId    = 4;
	public bool     HasAttachment               ;
	public ushort       MailType    = 188;
	public string   SenderName     = string.Empty;
	public ushort    RecipientRank  = 66;
	public int       AttachedGold        = 224;
	public long        SentTime   = 106;
	public ushort       ItemSlots   = 15;
	public string   Subject  = string.Empty;
	public uint         AttachmentCode   = 180;
	public long       ExpireAt   = 59;
	public short       ReturnFee  = 204;
	public int       AttachedItemCount       = 217;
	public long       ReadAt =  145;
	public string   Footer = string.Empty;
	public uint         ReplyToMailId           = 85;
	public long        ForwardTime         = 104;
	public ushort       ContentVersion = 137;
	public bool IsSystemMail             ;
	public bool IsClaimed             ;
	public bool IsDeleted             ;
	public MailDeliveryBody(){
		this.cmd = 1008;
		this.sCmd = 15;
	}
	protected override void _encode( CDSMessageData msg, int uid = 0, int token = 0) {
		msg.WriteDate(MailId);
		// HasAttachment is written as 1 or 0, and the decode side treats any nonzero byte as true.
		msg.WriteDate((byte)(HasAttachment ? 1:0));
		msg.WriteDate(MailType);
		_writeString( msg, SenderName );
		msg.WriteDate(RecipientRank);
		msg.WriteDate(AttachedGold);
		// SentTime, ExpireAt, ReadAt and ForwardTime are longs, so they take the long overload of
		// WriteDate and are read back with ReadInt64.
		msg.WriteDate(SentTime);
		msg.WriteDate(ItemSlots);
		_writeString( msg, Subject );
		msg.WriteDate((byte)(IsSystemMail ? 1:0));
		msg.WriteDate(AttachmentCode);
		msg.WriteDate(ExpireAt);
		msg.WriteDate((byte)(IsClaimed ? 1:0));
		msg.WriteDate(ReturnFee);
		msg.WriteDate(AttachedItemCount);
		msg.WriteDate(ReadAt);
		_writeString( msg, Footer );
		msg.WriteDate((byte)(IsDeleted ? 1:0));
		msg.WriteDate(ReplyToMailId);
		msg.WriteDate(ForwardTime);
		msg.WriteDate(ContentVersion);
	}
	protected override void _decode( CDSMessageData msg ) {
		// Each Read call pairs with the Write at the same step in _encode. Moving one line in
		// either method shifts every field after it.
		MailId = msg.ReadUInt32();
		HasAttachment = msg.ReadByte() != 0;
		MailType = msg.ReadUInt16();
		SenderName = _readString( msg );
		RecipientRank = msg.ReadUInt16();
		AttachedGold = msg.ReadInt32();
		SentTime = msg.ReadInt64();
		ItemSlots = msg.ReadUInt16();
		Subject = _readString( msg );
		IsSystemMail = msg.ReadByte() != 0;
		AttachmentCode = msg.ReadUInt32();
		ExpireAt = msg.ReadInt64();
		IsClaimed = msg.ReadByte() != 0;
		ReturnFee = msg.ReadInt16();
		AttachedItemCount = msg.ReadInt32();
		ReadAt = msg.ReadInt64();
		Footer = _readString( msg );
		IsDeleted = msg.ReadByte() != 0;
		ReplyToMailId = msg.ReadUInt32();
		ForwardTime = msg.ReadInt64();
		ContentVersion = msg.ReadUInt16();
	}
}
