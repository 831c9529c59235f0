/*
 * Holds one packet: a 20-byte header kept in fields, and a body buffer, MessageValue, that the
 * WriteDate overloads fill and the Read methods consume. MessageSize is both the body length and
 * the write cursor: each write stores at MessageSize and then advances it. ReadIndex is a separate
 * read cursor that every read checks against MessageSize. InitMessageHead has to run before any
 * write, because it sets the header fields, zeroes MessageSize and allocates the buffer;
 * CDSMessageBody.encode calls it before the subclass _encode. The header goes to bytes through
 * MessageHead2Byte and comes back, validated, through byte2MessageHead.
 */
using System;
using System.Text;

public class CDSMessageData
{
    //签名(1byte) + 保留(1byte) + 包长度(2byte) + 包序号(2byte) + cmd(2) + scmd(2) + uid(4) + token(4) + 检验(1byte) + 结束标识(1byte) = 20byte
    private const int HeadSize = 20;
    
    //第一个字节签名
    private byte HeadPad;
    //保留位
    private byte MessageFree;
    //包长度
    public ushort MessageSize = 0;
    //包序号
    public ushort MessageOrder = 0;
    //cmd命令码
    public ushort MessageCmd = 0;
    //cmd子命令码
    public ushort MessageSCmd = 0;
    /// <summary>
    /// Uid, token, check byte and end marker are written out to bytes only by MessageHead2Byte.
    /// </summary>
    private int MessageUid = 0;
    private int MessageToken = 0;
    private byte MessageCheck;
    private byte MessageEnd;
    /// <summary>
    /// Body storage. Bytes past MessageSize are unused space, and the array's length (1024 from the
    /// four-argument InitMessageHead) bounds the body, because writing past it throws from the
    /// array index or copy.
    /// </summary>
    public byte[] MessageValue;
    //读取游标index
    private ushort ReadIndex = 0;

    public CDSMessageData()
    {
       
    }

    /// <summary>
    /// Exposes the fixed 20-byte header length outside the class.
    /// </summary>
    public static int MessageHeadSize { get { return HeadSize; } }

    public void InitMessageHead(ushort cmd, ushort scmd, int Uid, int Token)
    {
        // Defaults the body buffer to 1024 bytes, the same limit that CheckMessageHead applies to
        // a parsed MessageSize.
        InitMessageHead(cmd, scmd, 1024, Uid, Token);
    }


    public void InitMessageHead( ushort cmd, ushort scmd, int msgdataSize,int Uid, int Token)
    {
        // Sets the 255 start and end markers that CheckMessageHead later requires; MessageOrder is
        // not assigned here and keeps its current value.
        HeadPad = 255;
        MessageFree = 0;
        MessageCmd = cmd;
        MessageSCmd = scmd;
        MessageUid = Uid;
        MessageToken = Token;
        MessageCheck = 0;
        MessageEnd = 255;
        // Zeroing MessageSize empties the body, so calling this again on a used instance discards
        // what was written; ReadIndex is not reset.
        MessageSize = 0;

        MessageValue = new byte[msgdataSize];
    }

    /// <summary>
    /// 包头检验
    /// </summary>
    /// <returns></returns>
    private bool CheckMessageHead()
    {
        // Accepts a header only when both markers are 255 and the body length is at most 1024; for
        // example, a parsed MessageSize of 1025 fails even with valid markers.
        if (HeadPad != 255)
        {
            return false;
        }
        if (MessageEnd != 255)
        {
            return false;
        }
        if (MessageSize > 1024)
        {
            return false;
        }
        return true;
    }

    public void EncryptMsg(CDSMessageData msg)
    {
        byte check = (byte)'\'';
        // Computes into the msg argument, not this instance: (start value OR low bytes of size and
        // order) AND (low byte of scmd OR low byte of uid) AND low byte of token. Whenever the
        // token's low byte is 0, as with the token 0 that CDSMessageBody.encode sets, the last AND
        // makes the result 0.
        check = (byte)((check | msg.MessageSize&0xFF| msg.MessageOrder&0xFF)&(msg.MessageSCmd & 0xFF | msg.MessageUid & 0xFF) & (msg.MessageToken & 0xFF));
        msg.MessageCheck = check;
    }

    /// <summary>
    /// 解析包头
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public bool byte2MessageHead(byte[] data)
    {
        try
        {
            // Reads fixed offsets: markers at 0, 1 and 19, size at 2, order at 4, cmd at 6, scmd
            // at 8, uid at 10, token at 14 and check at 18, using BitConverter in the platform's
            // byte order.
            HeadPad = data[0];
            MessageFree = data[1];
            MessageSize = BitConverter.ToUInt16(data, 2);
            MessageOrder = BitConverter.ToUInt16(data, 4);
            MessageCmd = BitConverter.ToUInt16(data, 6);
            MessageSCmd = BitConverter.ToUInt16(data, 8);
            MessageUid = BitConverter.ToInt32(data, 10);
            MessageToken = BitConverter.ToInt32(data, 14);
            MessageCheck = data[18];
            MessageEnd = data[19];

            if (!CheckMessageHead())
            {
                return false;
            }
            return true;
        }
        catch (Exception)
        {
        }
        // A null array or one shorter than 20 bytes makes an index or BitConverter call throw,
        // which lands here and reports false; fields assigned before the throw keep their new
        // values.
        return false;
    }

    /// <summary>
    /// 打包包头到二进制数据中
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public bool MessageHead2Byte(byte[] data, int dataIndex)
    {
        // Needs 20 bytes from dataIndex: with a 30-byte array and dataIndex 12, 12 + 20 = 32
        // exceeds 30, so nothing is written.
        if (data.Length < dataIndex + HeadSize)
        {
            return false;
        }
        //数据起始字节
        int start = dataIndex;
        data[start] = HeadPad;
        //第二个字节
        start += 1;
        data[start] = MessageFree;
        //第三四字节
        start += 1;
        // Each field is placed at the offset byte2MessageHead reads it from, with start advanced
        // by that field's width.
        GameMath.Ushort16ToBytes(MessageSize, data, start);
        start += 2;
        GameMath.Ushort16ToBytes(MessageOrder, data, start);
        start += 2;
        GameMath.Ushort16ToBytes(MessageCmd, data, start);
        start += 2;
        GameMath.Ushort16ToBytes(MessageSCmd, data, start);
        start += 2;
        GameMath.Int32ToBytes(MessageUid, data, start);
        start += 4;
        GameMath.Int32ToBytes(MessageToken, data, start);
        start += 4;
        data[start] = MessageCheck;
        start += 1;
        data[start] = MessageEnd;
        start += 1;
        return true;
    }

    public bool MessageHead2Byte(byte[] data)
    {
        return MessageHead2Byte(data, 0);
    }

    /// <summary>
    /// 已写入的数据长度
    /// </summary>
    /// <returns></returns>
    public int GetWriteSize()
    {
        //Head ,MessageSize =  body's length only;
        return MessageSize;
    }

    public int GetReadSize()
    {
        return ReadIndex;
    }

    public int SetReadSize(ushort index)
    {
        // Clamps the cursor to the body length: with MessageSize 8, an index of 12 sets and
        // returns 8.
        if (index > MessageSize)
        {
            index = MessageSize;
        }
        ReadIndex = index;
        return ReadIndex;
    }

    /// <summary>
    /// 写入时，用于增加游标偏移，（写入数值）
    /// </summary>
    /// <param name="len"></param>
    public int WriteDate(byte[] date,int bindex,int len)
    {
        // Returns -1 without copying when the source does not hold bindex + len bytes; otherwise
        // it returns the new body length.
        if (date.Length < (bindex + len))
        {
            //参数错误，dates 中 数据小于写入数据
            return -1;
        }
        System.Array.Copy(date, bindex, MessageValue, MessageSize, len);
        MessageSize += (ushort)len;
        return (int)MessageSize;
    }

    public int WriteDate(byte[] date)
    {
        int len = date.Length;
        date.CopyTo(MessageValue, (int)MessageSize);
        MessageSize += (ushort)len;
        return (int)MessageSize;
    }

    public int WriteDate(byte date)
    {
        int len = 1;
        // Stores a single byte directly; the message classes send their bools through this
        // overload as 1 or 0.
        MessageValue[(int)MessageSize] = date;
        MessageSize += (ushort)len;
        return (int)MessageSize;
    }

    public int WriteDate(sbyte date)
    {
        int len = 1;
        MessageValue[(int)MessageSize] = (byte)date;
        MessageSize += (ushort)len;
        return (int)MessageSize;
    }

    public int WriteDate(short int16)
    {
        int len = 2;
        // Multi-byte values are laid out by the GameMath helpers at the write cursor, and the
        // cursor then moves by the type's width: 2 here, 4 for int and uint, 8 for long.
        GameMath.Short16ToBytes(int16, MessageValue, MessageSize);

        MessageSize += (ushort)len;
        return (int)MessageSize;
    }

    public int WriteDate(ushort uint16)
    {
        int len = 2;
        GameMath.Ushort16ToBytes(uint16, MessageValue, MessageSize);

        MessageSize += (ushort)len;
        return (int)MessageSize;
    }

    public int WriteDate(int int32)
    {
        int len = 4;
        GameMath.Int32ToBytes(int32, MessageValue, MessageSize);
        MessageSize += (ushort)len;
        return (int)MessageSize;
    }

    public int WriteDate(uint uint32)
    {
        int len = 4;
        GameMath.UInt32ToBytes(uint32, MessageValue, MessageSize);
        MessageSize += (ushort)len;
        return (int)MessageSize;
    }

    public int WriteDate(long int64)
    {
        int len = 8;
        GameMath.LongToBytes(int64, MessageValue, MessageSize);
        MessageSize += (ushort)len;
        return (int)MessageSize;
    }

    /// <summary>
    /// string
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public int WriteDate(string str, int len)
    {
        // The copy uses the encoded byte count, while len alone decides how far the cursor
        // advances.
        byte[] dates = System.Text.Encoding.UTF8.GetBytes(str);
        dates.CopyTo(MessageValue, (int)MessageSize);
        MessageSize += (ushort)len;
        return (int)MessageSize;
    }

    /// <summary>
    /// 用于添加数值读取时，增加游标偏移
    /// </summary>
    /// <param name="date"></param>
    /// <returns></returns>
    public int ReadDate(ref byte[] date)
    {
        int len = date.Length;
        // The ReadDate overloads return the byte count and advance only when enough body remains;
        // otherwise they return -1 and leave both the cursor and the ref argument unchanged.
        if (ReadIndex + len <= MessageSize)
        {
            System.Array.Copy(MessageValue, (int)ReadIndex, date, 0, len);
            ReadIndex += (ushort)len;
            return len;
        }
        return -1;
    }

    public int ReadDate(ref byte date)
    {
        int len = 1;
        if (ReadIndex + len <= MessageSize)
        {
            date = MessageValue[ReadIndex];
            ReadIndex += (ushort)len;
            return len;
        }
        return -1;
    }
    /// <summary>
    /// 直接读取字节值
    /// </summary>
    /// <returns></returns>
    public byte ReadByte()
    {
        // When data runs out this yields 0 with the cursor unmoved, which a caller cannot tell
        // from a stored zero; a bool decoded past the end therefore comes back false.
        int len = 1;
        if (ReadIndex + len <= MessageSize)
        {
            byte rValue = MessageValue[ReadIndex];
            ReadIndex += (ushort)len;
            return rValue;
        }
        return 0;
    }

    public sbyte ReadSByte()
    {
        int len = 1;
        if (ReadIndex + len <= MessageSize)
        {
            sbyte rValue = (sbyte)MessageValue[ReadIndex];
            ReadIndex += (ushort)len;
            return rValue;
        }
        // The signed variant reports running out as -1 instead of 0.
        return -1;
    }

    public int ReadDate(ref ushort date)
    {
        int len = 2;
       
        if (ReadIndex + len <= MessageSize)
        {
            date = System.BitConverter.ToUInt16(MessageValue, ReadIndex);
          
            ReadIndex += (ushort)len;
            return len;
        }
        return -1;
    }

    public int ReadDate(ref short date)
    {
        int len = 2;
        if (ReadIndex + len <= MessageSize)
        {
            date = System.BitConverter.ToInt16(MessageValue, (int)ReadIndex);
            ReadIndex += (ushort)len;
            return len;
        }
        return -1;
    }

    /// <summary>
    /// The typed ReadInt16 to ReadUInt64 readers behave like ReadByte: on a short body they return
    /// 0 and leave the cursor in place, so a decode that runs out keeps getting zeros from the same
    /// position.
    /// </summary>
    public short ReadInt16()
    {
        int len = 2;
        if (ReadIndex + len <= MessageSize)
        {
            short v = System.BitConverter.ToInt16(MessageValue, (int)ReadIndex);
            ReadIndex += (ushort)len;
            return v;
        }
        return 0;
    }

    public ushort ReadUInt16()
    {
        int len = 2;
        if (ReadIndex + len <= MessageSize)
        {
            ushort v = System.BitConverter.ToUInt16(MessageValue, (int)ReadIndex);
            ReadIndex += (ushort)len;
            return v;
        }
        return 0;
    }

    public int ReadDate(ref uint date)
    {
        int len = 4;
        if (ReadIndex + len <= MessageSize)
        {
            date = System.BitConverter.ToUInt32(MessageValue, (int)ReadIndex);
            ReadIndex += (ushort)len;
            return len;
        }
        return -1;
    }

    public int ReadDate(ref int date)
    {
        int len = 4;
        if (ReadIndex + len <= MessageSize)
        {
            date = System.BitConverter.ToInt32(MessageValue, (int)ReadIndex);
            ReadIndex += (ushort)len;
            return len;
        }
        return -1;
    }

    public int ReadInt32()
    {
        int len = 4;
        if (ReadIndex + len <= MessageSize)
        {
            int v = System.BitConverter.ToInt32(MessageValue, (int)ReadIndex);
            ReadIndex += (ushort)len;
            return v;
        }
        return 0;
    }

    public uint ReadUInt32()
    {
        int len = 4;
        if (ReadIndex + len <= MessageSize)
        {
            uint v = System.BitConverter.ToUInt32(MessageValue, (int)ReadIndex);
            ReadIndex += (ushort)len;
            return v;
        }
        return 0;
    }

    public int ReadDate(ref ulong date)
    {
        int len = 8;
        if (ReadIndex + len <= MessageSize)
        {
            date = System.BitConverter.ToUInt64(MessageValue, (int)ReadIndex);
            ReadIndex += (ushort)len;
            return len;
        }
        return -1;
    }

    public int ReadDate(ref long date)
    {
        int len = 8;
       
        if (ReadIndex + len <= MessageSize)
        {
            date = System.BitConverter.ToInt64(MessageValue, (int)ReadIndex);
            ReadIndex += (ushort)len;
            return len;
        }
        return -1;
    }

    public ulong ReadUInt64()
    {
        int len = 8;
        if (ReadIndex + len <= MessageSize)
        {
            ulong v = System.BitConverter.ToUInt64(MessageValue, (int)ReadIndex);
            ReadIndex += (ushort)len;
            return v;
        }
        return 0;
    }

    public long ReadInt64()
    {
        int len = 8;
        if (ReadIndex + len <= MessageSize)
        {
            long v = System.BitConverter.ToInt64(MessageValue, (int)ReadIndex);
            ReadIndex += (ushort)len;
            return v;
        }
        return 0;
    }

    public int ReadDate(ref string date, int len)
    {
        if (ReadIndex + len <= MessageSize)
        {
            // This produces BitConverter's hex-with-dashes text of the len bytes at ReadIndex.
            date = System.BitConverter.ToString(MessageValue, (int)ReadIndex, len);
            ReadIndex += (ushort)len;
            return len;
        }
        return -1;
    }


    public string ReadString(int len, System.Text.Encoding enc)
    {
        // Decodes len bytes with the given encoding; a len beyond the remaining body gives an
        // empty string and no advance.
        if (ReadIndex + len <= MessageSize)
        {
            string rStr = enc.GetString(MessageValue, ReadIndex, len);
            ReadIndex += (ushort)len;
            return rStr;
        }
        return string.Empty;
    }

    public string ReadString(System.Text.Encoding enc)
    {
        if (ReadIndex <= MessageSize)
        {
            // Consumes everything from the cursor to MessageSize: with MessageSize 10 and
            // ReadIndex 4 it decodes 6 bytes and sets the cursor to 10.
            string rStr = enc.GetString(MessageValue, ReadIndex, MessageSize - ReadIndex);
            ReadIndex = MessageSize;
            return rStr;
        }
        return string.Empty;
    }

    public string ReadUTf8String(int len)
    {
        // CDSMessageBody._readString passes in the int32 length it read first, so a string written
        // by _writeString comes back from its UTF-8 bytes; a length larger than what remains gives
        // an empty string, with the cursor left just after the length prefix.
        if (ReadIndex + len <= MessageSize)
        {
            string rStr = Encoding.UTF8.GetString(MessageValue, (int)ReadIndex, len);
            ReadIndex += (ushort)len;
            return rStr;
        }
        return string.Empty;
    }
}
