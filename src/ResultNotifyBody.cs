/// <summary>
/// Message body for command 1009, sub-command 20.
/// </summary>
public class ResultNotifyBody : CDSMessageBody
    {
        /// <summary>
        /// These initial values are what an untouched body encodes, and _decode replaces all of
        /// them.
        /// </summary>
        public ulong TargetUID = 40;
        public ushort Page = 121;
        public short Category = 192;
        public string Message = string.Empty;
        public int ErrorType = 154;
        public short SecondLeft = 54;
        public short Language = 32;
        public int BestNetWorkTest = 12;
        public uint RoleID = 121;
        public long Started = 151;
        public ulong NameSvrTime = 118;
        public long Elapsed = 50;
        public int Attempts = 136;
        public short UseID_Len = 83;
        public uint CancelQueue = 33;
        public ushort Flags = 244;
        public bool IsSealed;
        public short LoginChangeServer = 43;
        public short Sector = 159;
        public long Ticks = 255;
        public int Mode = 78;
        public bool IsFrozen;
        public string Caption = string.Empty;
        public ushort Port = 22;
        public bool IsPinned;
        public string Note = string.Empty;
        public ulong Seed = 162;
        public bool IsDeleted;

        public ResultNotifyBody()
        {
            // The command pair 1009 and 20 is assigned at construction, so every new instance
            // carries it, including one about to be decoded into.
            this.cmd = 1009;
            this.sCmd = 20;
        }

        protected override void _encode(CDSMessageData msg, int uid = 0, int token = 0)
        {
            // TargetUID, NameSvrTime and Seed each go out as the long with the same eight bytes.
            msg.WriteDate((long)this.TargetUID);
            msg.WriteDate(this.Page);
            msg.WriteDate(this.Category);
            // Message is the first string, so ErrorType and every later field are located only
            // after _readString has consumed it.
            this._writeString(msg, this.Message);
            msg.WriteDate(this.ErrorType);
            msg.WriteDate(this.SecondLeft);
            msg.WriteDate(this.Language);
            msg.WriteDate(this.BestNetWorkTest);
            msg.WriteDate(this.RoleID);
            msg.WriteDate(this.Started);
            msg.WriteDate((long)this.NameSvrTime);
            msg.WriteDate(this.Elapsed);
            msg.WriteDate(this.Attempts);
            msg.WriteDate(this.UseID_Len);
            msg.WriteDate(this.CancelQueue);
            msg.WriteDate(this.Flags);
            // IsSealed is a single byte placed between numeric fields, after Flags and before
            // LoginChangeServer.
            msg.WriteDate((byte)(this.IsSealed ? 1 : 0));
            msg.WriteDate(this.LoginChangeServer);
            msg.WriteDate(this.Sector);
            msg.WriteDate(this.Ticks);
            msg.WriteDate(this.Mode);
            msg.WriteDate((byte)(this.IsFrozen ? 1 : 0));
            // Message, Caption and Note are the three strings, spread through the layout rather
            // than placed at its end.
            this._writeString(msg, this.Caption);
            msg.WriteDate(this.Port);
            msg.WriteDate((byte)(this.IsPinned ? 1 : 0));
            this._writeString(msg, this.Note);
            msg.WriteDate((long)this.Seed);
            msg.WriteDate((byte)(this.IsDeleted ? 1 : 0));
        }

        protected override void _decode(CDSMessageData msg)
        {
            // Reads follow _encode in the same order. TargetUID is read unsigned to recover the
            // value cast to long on the way out, so for example 40 stays 40.
            this.TargetUID = msg.ReadUInt64();
            this.Page = msg.ReadUInt16();
            this.Category = msg.ReadInt16();
            this.Message = this._readString(msg);
            this.ErrorType = msg.ReadInt32();
            this.SecondLeft = msg.ReadInt16();
            this.Language = msg.ReadInt16();
            this.BestNetWorkTest = msg.ReadInt32();
            this.RoleID = msg.ReadUInt32();
            this.Started = msg.ReadInt64();
            this.NameSvrTime = msg.ReadUInt64();
            this.Elapsed = msg.ReadInt64();
            this.Attempts = msg.ReadInt32();
            // UseID_Len is a short on both sides: written as a short and read back with ReadInt16.
            this.UseID_Len = msg.ReadInt16();
            this.CancelQueue = msg.ReadUInt32();
            this.Flags = msg.ReadUInt16();
            // Any nonzero byte makes IsSealed true, so the 1 or 0 written by _encode maps back to
            // true or false.
            this.IsSealed = (msg.ReadByte() != 0);
            this.LoginChangeServer = msg.ReadInt16();
            this.Sector = msg.ReadInt16();
            this.Ticks = msg.ReadInt64();
            this.Mode = msg.ReadInt32();
            this.IsFrozen = (msg.ReadByte() != 0);
            this.Caption = this._readString(msg);
            this.Port = msg.ReadUInt16();
            this.IsPinned = (msg.ReadByte() != 0);
            this.Note = this._readString(msg);
            // Seed is read unsigned, and IsDeleted follows as the final byte, matching the last
            // two writes in _encode.
            this.Seed = msg.ReadUInt64();
            this.IsDeleted = (msg.ReadByte() != 0);
        }
    }
