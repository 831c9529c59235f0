using System.Collections.Generic;
using UnityEngine;

// MessageLogic 的事件类型
public delegate void Event_Arg(int type, object arg);
public delegate void Event_BeginLogin();
public delegate void Event_Login(int ret, Player p, string desc);
public delegate void Event_LoginGame(int ret, Player p);
public delegate void Event_ConnectResult(bool connected, int type);
public delegate void Event_Socket_Close(int type);
public delegate void Event_void();
public delegate void Event_GetUserInfo_Finish(int Result, string userid, string pwd, string nick, int sp);
public delegate void Event_KeyCode(KeyCode key);
public delegate void Event_InputMoney(int cointype, long coinval);
public delegate void Event_GameState(int state);
public delegate void Event_Chat(int type, int type2, int siteIndex, int frmId, string msg);
public delegate void Event_DecodeMsg_2_2();
public delegate void Event_DecodeMsg_2_11(int ret, int opt, CurrRoomInfo roomInfo, string desc);
public delegate void Event_DecodeMsg_2_30(byte oper, byte state, long val);
public delegate void Event_DecodeMsg_2_31(int opt, int ret, long coin1, long coin2);
public delegate void Event_DecodeMsg_2_50(int type, List<MatchCoin> list);
public delegate void Event_DecodeMsg_2_70(int ret, int itemid, int count, int cointype, int coinval, string desc);
public delegate void Event_DecodeMsg_2_72(string nick, string msg);
public delegate void Event_DecodeMsg_2_73(int itemid, int useIndex, int recIndex, int val);
public delegate void Event_DecodeMsg_2_74(int ret, int itemid, int num, int usetype, int usetarget, string desc);
public delegate void Event_DecodeMsg_2_77(int ret, int cointype, int coinval, int revcointype, long revcoinVal, int len, string desc);
public delegate void Event_DecodeMsg_3_7(int ret, Player player);
public delegate void Event_DecodeMsg_3_8(int type, int id, int num);
public delegate void Event_DecodeMsg_3_11(int type, int uid, int site, byte autoplay, string nick, string filename);
