/// <summary>
/// Two message bodies for command 1003, told apart by sub-command 9 and 24, turn their public
/// fields into a byte stream and back through the CDSMessageBody hooks _encode and _decode. Each
/// _encode writes the fields in a fixed order that differs from their declaration order. The
/// matching _decode reads them back in that same order, with a reader of the same width, so the two
/// methods must be changed together. Booleans travel as one byte, 1 or 0, and strings go through
/// the base class helpers _writeString and _readString.
/// </summary>
public class ActionRequestBody : CDSMessageBody
    {
        /// <summary>
        /// Field initializers are only the values a freshly built body sends, because _decode
        /// overwrites every field, so none of these defaults survive on the receiving side.
        /// </summary>
        public short Priority = 6;
        public uint unZipLen = 209;
        public int Duration = 101;
        public long unResLen = 64;
        public string Title = string.Empty;
        public string Description = string.Empty;
        public ushort errID = 190;
        public short Height = 206;
        public ushort type = 243;
        public uint serverTime = 77;
        public string Tag = string.Empty;
        public ulong Token = 255;
        public long Amount = 132;
        public int mNetWorkSpeed = 28;
        public long Balance = 248;
        public int Limit = 203;
        public ushort Slot = 240;
        public ulong Key = 148;
        public uint Sequence = 90;
        /// <summary>
        /// The boolean flags have no initializer and start false; each is sent as a single byte at
        /// its own position in the wire layout, not in declaration order.
        /// </summary>
        public bool IsEnabled;
        public bool allowCreate;
        public bool normalDown;
        public bool IsReady;
        public bool IsActive;
        public bool IsHidden;

        public ActionRequestBody()
        {
            // _encode does not write cmd and sCmd; they are set here, with 1003 and 9 marking this
            // body, while PlayerProfileBody below shares cmd 1003 and uses sCmd 24.
            this.cmd = 1003;
            this.sCmd = 9;
        }

        protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
        {
            // The write order here is the wire layout: Priority first, then IsEnabled as a byte,
            // then unZipLen, even though IsEnabled is declared far below. Reordering a line here
            // without the same change in _decode shifts every later field.
            msg.WriteDate(this.Priority);
            msg.WriteDate((byte)(this.IsEnabled ? 1 : 0));
            msg.WriteDate(this.unZipLen);
            msg.WriteDate(this.Duration);
            msg.WriteDate(this.unResLen);
            // _decode can only find the values after Title and Description if _readString consumes
            // exactly what _writeString wrote.
            this._writeString(msg, this.Title);
            this._writeString(msg, this.Description);
            msg.WriteDate(this.errID);
            msg.WriteDate(this.Height);
            msg.WriteDate(this.type);
            msg.WriteDate(this.serverTime);
            this._writeString(msg, this.Tag);
            // A ulong is sent as the signed long with the same eight bytes, so Token comes back
            // unchanged whatever its value.
            msg.WriteDate((long)this.Token);
            msg.WriteDate(this.Amount);
            msg.WriteDate((byte)(this.allowCreate ? 1 : 0));
            msg.WriteDate(this.mNetWorkSpeed);
            msg.WriteDate(this.Balance);
            msg.WriteDate((byte)(this.normalDown ? 1 : 0));
            msg.WriteDate((byte)(this.IsReady ? 1 : 0));
            msg.WriteDate(this.Limit);
            msg.WriteDate(this.Slot);
            // Key goes out the same way as Token.
            msg.WriteDate((long)this.Key);
            msg.WriteDate(this.Sequence);
            msg.WriteDate((byte)(this.IsActive ? 1 : 0));
            msg.WriteDate((byte)(this.IsHidden ? 1 : 0));
        }

        protected override void _decode(CDSMessageData msg)
        {
            // Reads mirror _encode step for step, and each reader matches the field's type; for
            // example, Priority is written as a short and comes back through ReadInt16.
            this.Priority = msg.ReadInt16();
            // Any nonzero byte decodes as true, so a sender writing 2 still yields IsEnabled true,
            // and only 0 gives false.
            this.IsEnabled = (msg.ReadByte() != 0);
            this.unZipLen = msg.ReadUInt32();
            this.Duration = msg.ReadInt32();
            this.unResLen = msg.ReadInt64();
            this.Title = this._readString(msg);
            this.Description = this._readString(msg);
            this.errID = msg.ReadUInt16();
            this.Height = msg.ReadInt16();
            this.type = msg.ReadUInt16();
            this.serverTime = msg.ReadUInt32();
            this.Tag = this._readString(msg);
            // Token was written as a signed 8-byte long and is read back as an unsigned 8-byte
            // value of the same width, so every value comes back unchanged.
            this.Token = msg.ReadUInt64();
            this.Amount = msg.ReadInt64();
            this.allowCreate = (msg.ReadByte() != 0);
            this.mNetWorkSpeed = msg.ReadInt32();
            this.Balance = msg.ReadInt64();
            this.normalDown = (msg.ReadByte() != 0);
            this.IsReady = (msg.ReadByte() != 0);
            this.Limit = msg.ReadInt32();
            this.Slot = msg.ReadUInt16();
            // Key is read as unsigned, undoing the signed cast in _encode just as for Token.
            this.Key = msg.ReadUInt64();
            this.Sequence = msg.ReadUInt32();
            this.IsActive = (msg.ReadByte() != 0);
            this.IsHidden = (msg.ReadByte() != 0);
        }
    }

/// <summary>
/// Profile body for cmd 1003, sCmd 24, whose booleans are spread among the numbers and strings:
/// IsMuted comes right after ProfileVersion, IsOnline sits between Nickname and Motto, and so on.
/// </summary>
public class PlayerProfileBody : CDSMessageBody
    {
        public uint ProfileVersion = 244;
        public short Stage = 217;
        public int Level = 134;
        public ulong Session = 241;
        public int Quota = 224;
        public uint Revision = 192;
        public ushort Channel = 26;
        public string Nickname = string.Empty;
        public string Motto = string.Empty;
        public short Bonus = 200;
        public long Reward = 38;
        public string Badge = string.Empty;
        public long Experience = 74;
        public long Gold = 199;
        public long Gems = 100;
        public ushort Region = 218;
        public short Tier = 142;
        public uint Wins = 14;
        public uint Losses = 60;
        public string Signature = string.Empty;
        public bool IsMuted;
        public bool IsVisible;
        public bool IsOnline;
        public bool IsRanked;
        public bool IsVerified;
        public bool IsLocked;

        public PlayerProfileBody()
        {
            this.cmd = 1003;
            this.sCmd = 24;
        }

        protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
        {
            // The layout starts ProfileVersion, IsMuted, Stage, Level, Session, and _decode
            // repeats exactly this sequence, so any new field must go in at the same position in
            // both methods.
            msg.WriteDate(this.ProfileVersion);
            msg.WriteDate((byte)(this.IsMuted ? 1 : 0));
            msg.WriteDate(this.Stage);
            msg.WriteDate(this.Level);
            // Session is sent as the signed long with the same eight bytes.
            msg.WriteDate((long)this.Session);
            msg.WriteDate(this.Quota);
            msg.WriteDate((byte)(this.IsVisible ? 1 : 0));
            msg.WriteDate(this.Revision);
            msg.WriteDate(this.Channel);
            // The IsOnline byte sits between the Nickname and Motto strings, so it is found only
            // after _readString has consumed all of Nickname.
            this._writeString(msg, this.Nickname);
            msg.WriteDate((byte)(this.IsOnline ? 1 : 0));
            this._writeString(msg, this.Motto);
            msg.WriteDate(this.Bonus);
            msg.WriteDate(this.Reward);
            this._writeString(msg, this.Badge);
            msg.WriteDate((byte)(this.IsRanked ? 1 : 0));
            msg.WriteDate(this.Experience);
            msg.WriteDate((byte)(this.IsVerified ? 1 : 0));
            msg.WriteDate(this.Gold);
            msg.WriteDate(this.Gems);
            msg.WriteDate(this.Region);
            msg.WriteDate((byte)(this.IsLocked ? 1 : 0));
            msg.WriteDate(this.Tier);
            msg.WriteDate(this.Wins);
            msg.WriteDate(this.Losses);
            this._writeString(msg, this.Signature);
        }

        protected override void _decode(CDSMessageData msg)
        {
            this.ProfileVersion = msg.ReadUInt32();
            this.IsMuted = (msg.ReadByte() != 0);
            this.Stage = msg.ReadInt16();
            this.Level = msg.ReadInt32();
            // Session comes back unsigned from the long written by _encode, keeping all 64 bits.
            this.Session = msg.ReadUInt64();
            this.Quota = msg.ReadInt32();
            this.IsVisible = (msg.ReadByte() != 0);
            this.Revision = msg.ReadUInt32();
            this.Channel = msg.ReadUInt16();
            this.Nickname = this._readString(msg);
            this.IsOnline = (msg.ReadByte() != 0);
            this.Motto = this._readString(msg);
            this.Bonus = msg.ReadInt16();
            this.Reward = msg.ReadInt64();
            this.Badge = this._readString(msg);
            this.IsRanked = (msg.ReadByte() != 0);
            this.Experience = msg.ReadInt64();
            this.IsVerified = (msg.ReadByte() != 0);
            this.Gold = msg.ReadInt64();
            this.Gems = msg.ReadInt64();
            this.Region = msg.ReadUInt16();
            this.IsLocked = (msg.ReadByte() != 0);
            this.Tier = msg.ReadInt16();
            this.Wins = msg.ReadUInt32();
            this.Losses = msg.ReadUInt32();
            this.Signature = this._readString(msg);
        }
    }
