using System;
using System.Text;
using UnityEngine;



/// <summary>
/// Base class for one message type. Subclasses write and read their fields in the same fixed order,
/// because the wire carries no field tags.
/// </summary>
public class CDSMessageBody
{
    public CDSMessageBody()
    {
    }
    /// <summary>
    /// The header's cmd and scmd, which each subclass sets in its constructor.
    /// </summary>
    public ushort cmd { get; set; }
    public ushort sCmd { get; set; }

    /// <summary>
    /// 包的打包
    /// </summary>
    /// <returns></returns>
    public CDSMessageData encode()
    {
        // The header always goes out with uid and token set to 0.
        int uid = 0;
        int token = 0;
        try
        {
            CDSMessageData rMsg = new CDSMessageData();
            rMsg.InitMessageHead(cmd, sCmd, uid, token);
            _encode(rMsg, uid, token);
            return rMsg;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log("Error in encode ! " + e.Message);
            throw new System.Exception("Error in encode ! " + e.Message);
        }

    }

    /// <summary>
    /// 包的 解构
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    public void decode(CDSMessageData msg)
    {
        try
        {
            _decode(msg);
        }
        catch (Exception e)
        {
            throw new System.Exception("Error in decode ! " + e.Message);
        }
    }



    /// <summary>
    /// 打包
    /// </summary>
    /// <param name="msg"></param>
    protected virtual void _encode(CDSMessageData msg, int uid = 0, int token = 0)
    {
    }

    /// <summary>
    /// 解封，解构消息体
    /// </summary>
    /// <param name="msg"></param>
    protected virtual void _decode(CDSMessageData msg)
    {
    }

    /// <summary>
    /// 取string数据
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    protected string _readString(CDSMessageData msg)
    {
        int len = msg.ReadInt32();
        // A length that is negative or past the body end yields an empty string, while the 4
        // length bytes have still been consumed.
        return msg.ReadUTf8String(len);
    }


    /// <summary>
    /// 写入string数据
    /// </summary>
    /// <param name="msg"></param>
    protected void _writeString(CDSMessageData msg, string str)
    {
        byte[] buff = System.Text.Encoding.UTF8.GetBytes(str);
        // String layout: an int32 byte count, then the raw UTF-8 bytes. For example, "ab" takes 4
        // + 2 = 6 bytes.
        msg.WriteDate(buff.Length);
        msg.WriteDate(buff);
    }

    /// <summary>
    /// 加载byte数组
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    protected byte[] _readBytes(CDSMessageData msg)
    {
        int len = msg.ReadInt32();
        // The length must fit in the unread remainder. For example, with 10 bytes written and 4
        // read, at most 6 are allowed.
        if (len < 0 || len > msg.GetWriteSize() - msg.GetReadSize())
        {
            return new byte[0];
        }
        byte[] buff = new byte[len];
        for (int i = 0; i < len; i++)
        {
            buff[i] = msg.ReadByte();
        }
        return buff;
    }

    /// <summary>
    /// 写入byte数组
    /// </summary>
    /// <param name="msg"></param>
    protected void _writeBytes(CDSMessageData msg, byte[] bytes)
    {
        msg.WriteDate(bytes.Length);
        msg.WriteDate(bytes);
    }
}
