/// <summary>
/// Builds outgoing packets. Each static method takes a stream from the shared Session pool, resets
/// it and sets its protocol id. It then writes the fields in a fixed order with fixed string widths
/// and returns the stream for the caller to send, as TCPMainSimple does with Packets and
/// PacketSize. The write order and widths are the wire layout, so reordering or resizing a field
/// changes what the peer reads. Two protocol ids each have a pair of overloads that write identical
/// layouts.
/// </summary>
public class WritePackets
{
    
    /// <summary>
    /// Protocol 4; id, pw and ip are each written into a 20-wide string field, in that order.
    /// </summary>
    public static NStream WRITE_MSG_USERLOGIN_REQ(string id, string pw, string ip)
    {
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 4;
        stream.WriteString(id, 20);
        stream.WriteString(pw, 20);
        stream.WriteString(ip, 20);
        
        return stream;
    }

    /// <summary>
    /// Protocol 6: one result byte, then a 100-wide answer string. Login and logout ids interleave:
    /// login uses 4 and 6, logout uses 5 and 7.
    /// </summary>
    public static NStream WRITE_MSG_USERLOGIN_ANS(S_MSG_USERLOGIN_ANS cls)
    {
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 6;
        stream.WriteByte(cls.result);
        stream.WriteString(cls.answer, 100);

        return stream;
    }

    public static NStream WRITE_MSG_USERLOGOUT_REQ(string id)
    {
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 5;
        stream.WriteString(id, 20);
        
        return stream;
    }

    public static NStream WRITE_MSG_USERLOGOUT_ANS(byte result)
    {
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 7;
        stream.WriteByte(result);
        
        return stream;
    }

    /// <summary>
    /// Protocols 32 and 33 share one layout, a single 128-wide string, and differ only in id.
    /// </summary>
    public static NStream WRITE_MSG_GAMECHAT_REQ(string str)
    {
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 32;
        stream.WriteString(str, 128);

        return stream;
    }

    public static NStream WRITE_MSG_GAMECHAT_ANS(string str)
    {
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 33;
        stream.WriteString(str, 128);

        return stream;
    }

	/// <summary>
	/// Protocol 59: a 5-wide room string, then bet, coin and step as Int16, then 3 hold bytes and 8
	/// linebet bytes, which is 17 bytes after the string at 2 bytes per Int16.
	/// </summary>
	public static NStream WRITE_MSG_TURNSTART_REQ(S_MSG_TURNSTART_REQ cls)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 59;
        stream.WriteString(cls.roomNo, 5);
		stream.WriteInt16(cls.bet);
		stream.WriteInt16(cls.coin);
		stream.WriteInt16(cls.step);
		stream.WriteBytes(cls.hold, 3);
		stream.WriteBytes(cls.linebet, 8);

		return stream;
	}
	
	/// <summary>
	/// Protocol 60, thirteen fields. Summed: result 1, rell 9, five Int32 amounts 20, eventmode 2,
	/// score 4, the two abandon values 4, eventOn 2 and eventCount 4, for 46 bytes at 2 and 4 bytes
	/// per Int16 and Int32.
	/// </summary>
	public static NStream WRITE_MSG_TURNSTART_ANS(S_MSG_TURNSTART_ANS cls)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 60;
		stream.WriteByte(cls.result);
		stream.WriteBytes(cls.rell, 9);
		stream.WriteInt32(cls.gift);
		stream.WriteInt32(cls.coin);
		stream.WriteInt32(cls.money);
		stream.WriteInt32(cls.pool);
		stream.WriteInt32(cls.thisPool);
		stream.WriteInt16(cls.eventmode);
		stream.WriteInt32(cls.score);
		stream.WriteInt16(cls.cherry2EventAbandon);
		stream.WriteInt16(cls.bellEventAbandon);
		stream.WriteBytes(cls.eventOn, 2);
		stream.WriteBytes(cls.eventCount, 4);

		return stream;
	}
	
	public static NStream WRITE_MSG_EATCOIN_NTF(short multi)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 65;
		stream.WriteInt16(multi);
		
		return stream;
	}

	/// <summary>
	/// Protocol 64 is numbered just below the coin notice at 65; type is an Int16 and the three
	/// amounts are Int32.
	/// </summary>
	public static NStream WRITE_MSG_USERINFO_MONEY(S_MSG_USERINFO_MONEY cls)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 64;
		stream.WriteInt16(cls.type);
		stream.WriteInt32(cls.gift);
		stream.WriteInt32(cls.coin);
		stream.WriteInt32(cls.money);
		
		return stream;
	}
	
	/// <summary>
	/// Double-up uses three consecutive ids (66 request, 67 answer, 68 result), each carrying only
	/// Int16 values.
	/// </summary>
	public static NStream WRITE_MSG_DOUBLEUP_REQ(short flag)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 66;
		stream.WriteInt16(flag);
		return stream;
	}
	
	public static NStream WRITE_MSG_DOUBLEUP_ANS(short degree)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 67;
		stream.WriteInt16(degree);
		return stream;
	}
	
	public static NStream WRITE_MSG_DOUBLEUP_RESULT(short multi, short result)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 68;
		stream.WriteInt16(multi);
		stream.WriteInt16(result);
		return stream;
	}
	
	/// <summary>
	/// TCPMainSimple passes 0 here and sends the result as protocol 97 every three seconds while
	/// connected.
	/// </summary>
	public static NStream WRITE_MSG_CON_CHECK_REQ(short nouse)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 97;
		stream.WriteInt16(nouse);
		return stream;
	}

	public static NStream WRITE_MSG_CON_CHECK_ANS(byte result)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 98;
		stream.WriteByte(result);
		return stream;
	}
	
	/// <summary>
	/// Room entry ids run backwards: request 301, answer 300. Room exit below uses 28 and 29.
	/// </summary>
	public static NStream WRITE_MSG_ROOMIN_REQ(int roomSeq)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 301;
		stream.WriteInt32(roomSeq);
		return stream;
	}
	public static NStream WRITE_MSG_ROOMIN_ANS(S_MSG_ROOMIN_ANS cls)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 300;
		stream.WriteByte(cls.result);
		stream.WriteInt32(cls.roomSeq);
		return stream;
	}
	
	public static NStream WRITE_MSG_ROOMOUT_REQ(int roomSeq)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 28;
		stream.WriteInt32(roomSeq);
		return stream;
	}
	/// <summary>
	/// Has no body; only the protocol id is set after Reset.
	/// </summary>
	public static NStream WRITE_MSG_ROOMOUT_ANS()
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 29;
		return stream;
	}

    /// <summary>
    /// Charge ids are request 303, answer 302 and notice 304. The request carries only a 20-wide
    /// user id; the answer adds a result byte before the same id and three Int32 amounts after it.
    /// </summary>
    public static NStream WRITE_REQUESTCHARGE_REQ(string userid)
    {
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 303;
        stream.WriteString(userid, 20);
        return stream;
    }

    public static NStream WRITE_MSG_REQUESTCHARGE_ANS(S_MSG_REQUESTCHARGE_ANS cls)
    {
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 302;
        stream.WriteByte(cls.result);
        stream.WriteString(cls.userid, 20);
        stream.WriteInt32(cls.coin);
        stream.WriteInt32(cls.gift);
        stream.WriteInt32(cls.money);
        return stream;
    }

    public static NStream WRITE_MSG_REQUESTCHARGE_NTF(byte result)
    {
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 304;
        stream.WriteByte(result);
        return stream;
    }
	
	/// <summary>
	/// Protocol 70 writes four Int32 values in the order start gift, start coin, end gift, end
	/// coin; its answer, 71, is a single Int16.
	/// </summary>
	public static NStream WRITE_MSG_GIFT2COIN_REQ(int startgift, int startcoin, int endgift, int endcoin)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols= 70;
		stream.WriteInt32(startgift);
		stream.WriteInt32(startcoin);
		stream.WriteInt32(endgift);
		stream.WriteInt32(endcoin);
		return stream;
	}
	public static NStream WRITE_MSG_GIFT2COIN_ANS(short result)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 71;
		stream.WriteInt16(result);
		return stream;
	}

	/// <summary>
	/// Request 72 carries the added money; answer 73 returns coin, then money.
	/// </summary>
	public static NStream WRITE_MSG_MONEY2COIN_REQ(int addmoney)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 72;
		stream.WriteInt32(addmoney);
		return stream;
	}
	
	public static NStream WRITE_MSG_MONEY2COIN_ANS(int coin, int money)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 73;
		stream.WriteInt32(coin);
		stream.WriteInt32(money);
		return stream;
	}
	
	/// <summary>
	/// The chat variants share 32-wide names and 128-wide text but differ in field order. 501
	/// writes flag before chanel and room; 602 writes 10 channel bytes, then notice before flag.
	/// </summary>
	public static NStream WRITE_MSG_PT_GAME_CHAT(S_MSG_PT_GAME_CHAT cls)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols  = 500;
		stream.WriteString(cls.STR, 128);
		stream.WriteInt16(cls.flag);
		return stream;
	}
	
	public static NStream WRITE_MSG_PT_GAME_CHAT2(S_MSG_PT_GAME_CHAT2 cls)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 501;
		stream.WriteString(cls.who, 32);
		stream.WriteString(cls.str, 128);
		stream.WriteInt16(cls.flag);
		stream.WriteInt16(cls.chanel);
		stream.WriteInt16(cls.room);
		stream.WriteString(cls.sendnick, 32);
		stream.WriteInt16(cls.notice);
		return stream;
	}
	
	public static NStream WRITE_MSG_PT_GAME_CHATALL(S_MSG_PT_GAME_CHATALL cls)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 602;
		stream.WriteString(cls.who, 32);
		stream.WriteString(cls.str, 128);
		stream.WriteBytes(cls.channel, 10);
		stream.WriteInt16(cls.notice);
		stream.WriteInt16(cls.flag);
		return stream;
	}
	
	/// <summary>
	/// The struct overload and the argument overload for 603 write who, str, flag, chanel, room and
	/// p2pid in the same order, so a change to one must be made to both.
	/// </summary>
	public static NStream WRITE_MSG_PT_GAME_CHAT_USER(S_MSG_PT_GAME_CHAT_USER cls)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 603;
		stream.WriteString(cls.who, 32);
		stream.WriteString(cls.str, 128);
		stream.WriteInt16(cls.flag);
		stream.WriteInt16(cls.chanel);
		stream.WriteInt16(cls.room);
		stream.WriteInt16(cls.p2pid);
		return stream;
	}

	public static NStream WRITE_MSG_PT_GAME_CHAT_USER(string who, string str, short flag, short chanel, short room, short p2pid)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 603;
		stream.WriteString(who, 32);
		stream.WriteString(str, 128);
		stream.WriteInt16(flag);
		stream.WriteInt16(chanel);
		stream.WriteInt16(room);
		stream.WriteInt16(p2pid);
		return stream;		
	}
	
	public static NStream WRITE_MSG_PT_GAME_CHAT_P2PID(S_MSG_PT_GAME_CHAT_P2PID cls)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 604;
		stream.WriteString(cls.sendnick, 32);
		stream.WriteInt16(cls.p2pid);
		return stream;
	}
	
	/// <summary>
	/// Protocol 599 is the 603 layout without the trailing p2pid.
	/// </summary>
	public static NStream WRITE_MSG_PT_GAME_CHAT_USER2(S_MSG_PT_GAME_CHAT_USER2 cls)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols= 599;
		stream.WriteString(cls.who, 32);
		stream.WriteString(cls.str, 128);
		stream.WriteInt16(cls.flag);
		stream.WriteInt16(cls.chanel);
		stream.WriteInt16(cls.room);
		return stream;
	}
	
	/// <summary>
	/// Both 1602 overloads write chan, roomnum, a 32-wide userid and usernick, then flag, so a
	/// change to one must be made to both.
	/// </summary>
	public static NStream WRITE_MSG_PT_ROOM_IN_USER(S_MSG_PT_ROOM_IN_USER cls)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 1602;
		stream.WriteInt16(cls.chan);
		stream.WriteInt16(cls.roomnum);
		stream.WriteString(cls.userid, 32);
		stream.WriteString(cls.usernick, 32);
		stream.WriteInt16(cls.flag);
		return stream;
	}
	
	public static NStream WRITE_MSG_PT_ROOM_IN_USER(short chan, short roomnum, string userid, string usernick, short flag)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 1602;
		stream.WriteInt16(chan);
		stream.WriteInt16(roomnum);
		stream.WriteString(userid, 32);
		stream.WriteString(usernick, 32);
		stream.WriteInt16(flag);
		return stream;		
	}

	/// <summary>
	/// Protocol 69, one result byte, placed between the double-up ids and the gift conversion at
	/// 70.
	/// </summary>
	public static NStream WRITE_MSG_EATPOOL_NTF(byte result)
	{
        NStream stream = Session.Instance.nPool.Get();
        stream.Reset();
        stream.Protocols = 69;
		stream.WriteByte(result);
		return stream;		
	}
	

}
