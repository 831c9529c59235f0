/// <summary>
/// Score update body for cmd 1016, sCmd 18, which writes its fields with _encode and restores them
/// with _decode in the same fixed order. The three 64-bit identifiers are cast to long for writing
/// and read back unsigned. The three booleans go out as single bytes: IsCharged between WorldID and
/// LuckTimes, and the other two at the very end. Label, LoginIP and Footer go through the base
/// string helpers, so each later field depends on those strings being read back fully.
/// </summary>
public class ScoreUpdateBody2 : CDSMessageBody
    {
        /// <summary>
        /// Initializers are send defaults only, because every field is overwritten when a message
        /// is decoded.
        /// </summary>
        public long StartTime = 138;

        public long LuckServerID = 199;

        public uint Multiplier = 8;

        public ulong PlayerId = 251;

        public ulong TeamId = 204;

        public long Account = 100;

        public uint Bits = 117;

        public string Label = string.Empty;

        public long RoleRegSecond = 196;

        public int WorldID = 226;

        public int LuckTimes = 224;

        public ulong Owner = 56;

        public uint Lives = 81;

        public bool IsCharged;

        public string LoginIP = string.Empty;

        public string Footer = string.Empty;

        public bool IsLooping;

        public bool IsSilent;

        public ScoreUpdateBody2()
        {
            this.cmd = 1016;
            this.sCmd = 18;
        }

        protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
        {
            msg.WriteDate(this.StartTime);
            msg.WriteDate(this.LuckServerID);
            msg.WriteDate(this.Multiplier);
            // PlayerId, TeamId and Owner are sent as the signed longs with the same eight bytes.
            // Example: 251 is written as the long 251.
            msg.WriteDate((long)this.PlayerId);
            msg.WriteDate((long)this.TeamId);
            msg.WriteDate(this.Account);
            msg.WriteDate(this.Bits);
            this._writeString(msg, this.Label);
            msg.WriteDate(this.RoleRegSecond);
            msg.WriteDate(this.WorldID);
            msg.WriteDate((byte)(this.IsCharged ? 1 : 0));
            msg.WriteDate(this.LuckTimes);
            msg.WriteDate((long)this.Owner);
            msg.WriteDate(this.Lives);
            this._writeString(msg, this.LoginIP);
            // LoginIP and Footer are written back to back, so _decode must read them in this order
            // to keep them from swapping.
            this._writeString(msg, this.Footer);
            msg.WriteDate((byte)(this.IsLooping ? 1 : 0));
            msg.WriteDate((byte)(this.IsSilent ? 1 : 0));
        }

        protected override void _decode(CDSMessageData msg)
        {
            this.StartTime = msg.ReadInt64();
            this.LuckServerID = msg.ReadInt64();
            this.Multiplier = msg.ReadUInt32();
            // PlayerId and TeamId come back unsigned in the order they were written. Swapping
            // these two reads would silently swap the values, because both have the same width.
            this.PlayerId = msg.ReadUInt64();
            this.TeamId = msg.ReadUInt64();
            this.Account = msg.ReadInt64();
            this.Bits = msg.ReadUInt32();
            this.Label = this._readString(msg);
            this.RoleRegSecond = msg.ReadInt64();
            this.WorldID = msg.ReadInt32();
            this.IsCharged = (msg.ReadByte() != 0);
            this.LuckTimes = msg.ReadInt32();
            this.Owner = msg.ReadUInt64();
            this.Lives = msg.ReadUInt32();
            this.LoginIP = this._readString(msg);
            this.Footer = this._readString(msg);
            this.IsLooping = (msg.ReadByte() != 0);
            this.IsSilent = (msg.ReadByte() != 0);
        }
    }
