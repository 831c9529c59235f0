/*
 * Checks the wire format. Header bytes must round-trip at any offset, and malformed headers must
 * be refused. Every message body must decode back to what it encoded. The circular byte queue must
 * keep order across its wrap and refuse overflow.
 */
using System;
using System.Linq;
using System.Reflection;
using Xunit;

public class ProtocolTests
{
    static CDSMessageData Head(ushort cmd, ushort scmd, int uid, int token)
    {
        CDSMessageData msg = new CDSMessageData();
        msg.InitMessageHead(cmd, scmd, uid, token);
        // One int of body makes MessageSize 4, the size the header test expects.
        msg.WriteDate(7);
        return msg;
    }

    [Fact]
    public void HeaderWrittenAtAnIndexReadsBackTheSame()
    {
        CDSMessageData msg = Head(2, 11, 70000, 123456789);
        byte[] buff = new byte[5 + CDSMessageData.MessageHeadSize];
        // The buffer has exactly offset plus header size bytes, so the write fits. A buffer 4
        // bytes short is refused.
        Assert.True(msg.MessageHead2Byte(buff, 5));
        Assert.False(msg.MessageHead2Byte(new byte[CDSMessageData.MessageHeadSize + 4], 5));

        CDSMessageData back = new CDSMessageData();
        // byte2MessageHead reads from index 0, so the offset of 5 is skipped first.
        Assert.True(back.byte2MessageHead(buff.Skip(5).ToArray()));
        Assert.Equal(new ushort[] { 2, 11, 4 }, new[] { back.MessageCmd, back.MessageSCmd, back.MessageSize });
        byte[] again = new byte[CDSMessageData.MessageHeadSize];
        back.MessageHead2Byte(again);
        Assert.Equal(buff.Skip(5).ToArray(), again);
        // The uid 70000 sits as a 4-byte int starting at byte 10 of the header.
        Assert.Equal(70000, BitConverter.ToInt32(again, 10));
    }

    [Fact]
    public void HeaderWithWrongMarksOrOversizedBodyIsRefused()
    {
        byte[] buff = new byte[CDSMessageData.MessageHeadSize];
        Head(1, 1, 1, 1).MessageHead2Byte(buff);
        // Zeroing byte 0 or byte 19 must make the header invalid, so each of those bytes is
        // checked.
        foreach (int at in new[] { 0, 19 })
        {
            byte[] bad = (byte[])buff.Clone();
            bad[at] = 0;
            Assert.False(new CDSMessageData().byte2MessageHead(bad));
        }
        byte[] big = (byte[])buff.Clone();
        // Writes a size of 1025 into bytes 2 and 3, which must be refused; a 10-byte buffer is too
        // short to be a header.
        GameMath.Ushort16ToBytes(1025, big, 2);
        Assert.False(new CDSMessageData().byte2MessageHead(big));
        Assert.False(new CDSMessageData().byte2MessageHead(new byte[10]));
    }

    static object Sample(Type t, int seed)
    {
        if (t == typeof(string)) return "麻将" + seed;
        if (t == typeof(bool)) return true;
        // Values past long.MaxValue and near long.MinValue catch encoders that narrow or drop the
        // sign.
        if (t == typeof(ulong)) return (ulong)long.MaxValue + (ulong)seed;
        if (t == typeof(long)) return long.MinValue + seed;
        if (t == typeof(byte) || t == typeof(sbyte)) return Convert.ChangeType(seed % 100 + 1, t);
        // For seed 1 this gives 1001 and for seed 3 it gives 1003. Seeds stay below 30000, so
        // every value fits in a short.
        return Convert.ChangeType(seed % 30000 + 1000, t);
    }

    [Fact]
    public void EveryMessageBodyDecodesBackToItsValues()
    {
        Type[] bodies = typeof(CDSMessageBody).Assembly.GetTypes()
            .Where(t => t.IsSubclassOf(typeof(CDSMessageBody)) && !t.IsAbstract).ToArray();
        // The lower bound of 50 catches a reflection query that finds too few bodies.
        Assert.True(bodies.Length >= 50, "bodies: " + bodies.Length);
        foreach (Type t in bodies)
        {
            FieldInfo[] fields = t.GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.DeclaringType == t).ToArray();
            CDSMessageBody sent = (CDSMessageBody)Activator.CreateInstance(t);
            for (int i = 0; i < fields.Length; i++)
            {
                // Each field gets a different seed (i + 1), so two fields encoded in swapped order
                // would decode to values that differ.
                fields[i].SetValue(sent, Sample(fields[i].FieldType, i + 1));
            }
            CDSMessageBody got = (CDSMessageBody)Activator.CreateInstance(t);
            CDSMessageData data = sent.encode();
            Assert.True(data.MessageCmd > 0 && data.MessageCmd == sent.cmd && data.MessageSCmd == sent.sCmd, t.Name + " goes out as " + data.MessageCmd + "/" + data.MessageSCmd);
            got.decode(data);
            foreach (FieldInfo f in fields)
            {
                Assert.True(Equals(f.GetValue(sent), f.GetValue(got)), t.Name + "." + f.Name + ": " + f.GetValue(got));
            }
        }
    }

    [Fact]
    public void QueueHandsBytesBackInOrderAcrossItsWrapAndRefusesWhatDoesNotFit()
    {
        cirularqueue q = new cirularqueue(8);
        byte[] outb = new byte[5];
        // Capacity 8; five bytes go in and come out, which moves the read and write points to 5.
        Assert.Equal(5, q.Add2Queue(new byte[] { 1, 2, 3, 4, 5 }, 0, 5));
        Assert.True(q.GetQueueDate(outb, 5));
        // Of the 8 bytes offered from index 1, only 7 are accepted, so 13 is left out; the 7
        // accepted wrap past the end of the buffer.
        Assert.Equal(7, q.Add2Queue(new byte[] { 0, 6, 7, 8, 9, 10, 11, 12, 13 }, 1, 8));
        byte[] peek = new byte[7];
        // A peek does not remove data, so the following get returns the same 7 bytes.
        Assert.True(q.PreGetQueueDate(peek, 7));
        byte[] got = new byte[7];
        Assert.True(q.GetQueueDate(got, 7));
        Assert.Equal(new byte[] { 6, 7, 8, 9, 10, 11, 12 }, got);
        Assert.Equal(got, peek);
        Assert.True(q.IsEmpty());
        // Reading from an empty queue returns false.
        Assert.False(q.GetQueueDate(new byte[1], 1));
    }
}
