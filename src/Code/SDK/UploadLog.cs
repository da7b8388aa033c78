/*
 * Buffers log lines in a ring of 13 slots, saves the ring to a file, and sends one slot per timer
 * tick over HTTP. UploadLog.Init builds a MsgManager, which gives one MsgOperation to both the
 * caller's LogMsg path and a LogTimer. OnInit loads the saved ring, then starts a 5-second timer.
 * Each tick takes the oldest unsent slot and sends it through HttpRequestUtil, whose callback
 * clears that slot. UnInit stops the timer and saves the slot still being filled.
 */
using UnityEngine;
using System;
using System.Net;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security;
using System.Timers;

namespace com.velvadex.sdk.bilog.UploadLogLib 
{

/// <summary>
/// One send unit. MsgKey is the ring slot the text came from, and it is what DeleteSendedMsg
/// clears. GameId is set by LogTimer just before sending.
/// </summary>
public class MsgInfo
{
	private readonly int msgKey;
	private readonly string msgVal;
	private string gameId;

	public MsgInfo(int msgkey, string msgVal) {
		msgKey = msgkey;
		this.msgVal = msgVal;
		gameId = string.Empty;
	}
	public MsgInfo(int msgKey, string msgVal, string gameId) {
		this.msgKey = msgKey;
		this.msgVal = msgVal;
		this.gameId = gameId;
	}

	public int MsgKey {
		get {
			return msgKey;
		}
	}

	public string MsgVal {
		get {
			return msgVal;
		}
	}
	
	public string GameId {
		get {
			return gameId;
		}
		set {
			gameId = value;
		}
	}
	
	public override int GetHashCode() {
		int result = 31 + msgKey;
		result = 31 * result + ((msgVal == null) ? 0 : msgVal.GetHashCode());
		result = 31 * result + ((gameId == null) ? 0 : gameId.GetHashCode());
		return result;
	}

	public override bool Equals(object obj) {
		if (this == obj) {
			return true;
		}
		
		if (obj == null || !(obj is MsgInfo)) {
			return false;
		}
		
		MsgInfo other = (MsgInfo)obj;
		if (msgVal == null) {
			if (other.msgVal != null) {
				return false;
			}
		} else if (!msgVal.Equals(other.msgVal)) {
			return false;
		}
		
		if (gameId == null) {
			if (other.gameId != null) {
				return false;
			}
		} else if (!gameId.Equals(other.gameId)) {
			return false;
		}
		
		return (msgKey == other.msgKey);
	}
	
	public override string ToString() {
		return "MsgInfo [msgKey=" + msgKey + ", msgVal=" + msgVal + ", gameId=" + gameId + "]";
	}
}

public class MsgManager
{
	private static readonly string TAG = typeof(MsgManager).Name;
	private static readonly int checkTime = 5000;
	protected LogTimer mTimer;
	protected MsgOperation msgOperation;
	/// <summary>
	/// Elapsed fires on a thread-pool thread, so ticks run alongside LogMsg calls; MsgOperation's
	/// lock keeps them apart.
	/// </summary>
	protected System.Timers.Timer timer = new System.Timers.Timer();
	
	private string logUrl = string.Empty;
	private string gameId = string.Empty;

	public MsgManager(string gameId, string logUrl) {
		this.logUrl = logUrl;
		this.gameId = gameId;
		msgOperation = new MsgOperation();
		
		mTimer = new LogTimer(this.gameId, this.logUrl, msgOperation);
	}
	
	/// <summary>
	/// LoadData must come first: MsgOperation's slot list is empty until it runs, and every later
	/// call indexes into it.
	/// </summary>
	public void OnInit() {
		msgOperation.LoadData();
		
		timer.Interval = checkTime;
		timer.Elapsed += new System.Timers.ElapsedEventHandler(mTimer.onTimer);
		timer.Start();
	}
	
	public bool LogMsg(string msg) {
		return msgOperation.LogMsg(msg);
	}
	
	public void Stop() {
		if (timer != null) {
			timer.Stop();
		}
		
		if (msgOperation != null) {
			msgOperation.SaveData();
		}		
	}
}


public class LogTimer
{
	private string logUrl;
	private string gameId;
	private MsgOperation operation;

	public LogTimer(string gameId, string logUrl, MsgOperation operation) {
		this.logUrl = logUrl;
		this.gameId = gameId;
		this.operation = operation;
	}
	
	/// <summary>
	/// If anything throws, only the stack trace is written and the slot stays uncleared, so a later
	/// tick offers it again.
	/// </summary>
	public void onTimer(object sender, System.Timers.ElapsedEventArgs e)
	{
		try {
			MsgInfo info = operation.GetMsgInfo();
			if (info == null) {
				return;
			}
			
			info.GameId = gameId;
			Debug.LogWarning("发送数据" + info);
			HttpRequestUtil.callHttpGet(logUrl, info, new HttpResponseCallback(onHttpResponse));
		} catch (System.Exception ex) {
			System.Console.Write (ex.StackTrace);
		}		
	}

	private void onHttpResponse(HttpStatusCode code, MsgInfo info) {
		Debug.LogWarning("发送数成功：" + code + "," + info );
		System.Console.WriteLine (info);
		operation.DeleteSendedMsg(info);
	}

}

/// <summary>
/// The header slot collects incoming lines, up to 20 joined by CR LF. The tailer is the oldest slot
/// awaiting send, and header == tailer means only the open slot has data. The indices live in
/// MsgPersistent and change only through its setters, while slot text lives in cacheList and is
/// copied to MsgPersistent at checkpoints.
/// </summary>
public class MsgOperation
{
	private static readonly string TAG = typeof(MsgManager).Name;
	private static readonly int LineMax = 20;
	private static readonly int CycleMax = 5;
	private static readonly string sep = "\r\n";
	
	private int lineNum;
	private int idleCycle;
	private List<StringBuilder> cacheList;
	private MsgPersistent mPersistent;
	
	private object locker = new object();

	public MsgOperation() {
		lineNum	= 0;
		idleCycle = 0;
		mPersistent = new MsgPersistent();
		cacheList = new List<StringBuilder>(mPersistent.getListNum());  
	}
	
	/// <summary>
	/// Creates one builder per saved slot, with missing ones starting empty, and clamps the indices
	/// into 0..12. If an earlier run left text in the header slot, that slot is closed: the tail
	/// moves on if the ring is full, the header advances to a cleared slot, and this is saved, so
	/// the old partial slot becomes sendable.
	/// </summary>
	public bool LoadData() {	
		lock (locker) {
			mPersistent.loadData();
			
			int newHeader = Math.Max( 0, Math.Min(mPersistent.getListNum()-1, mPersistent.getHeader()));
			int newTailer = Math.Max( 0, Math.Min(mPersistent.getListNum()-1, mPersistent.getTailer()));
			for (int i = 0; i < mPersistent.getListNum(); i++) {
				cacheList.Add(new StringBuilder(mPersistent.getNode(i)));
			}
			this.lineNum = 0;
			this.idleCycle = 0;
			
			if (cacheList[newHeader].Length == 0) {
				return true;
			}
			
			if (mPersistent.IsListFull()) {
				newTailer = (newTailer + 1) % mPersistent.getListNum();
			}
			 
			newHeader = (newHeader + 1) % mPersistent.getListNum();
			//clear
			StringBuilder mb = cacheList[newHeader];
			mb.Remove(0, mb.Length);

			mPersistent.setNode(newHeader, mb.ToString());
			mPersistent.setHeader(newHeader);
			mPersistent.setTailer(newTailer);
			mPersistent.saveData();
			
			return true;
		}		
	}
	
	public bool LogMsg(string msg) {
		if (msg == null || msg.Trim().Length == 0 ) {
			return false;
		}
		
		lock (locker) {
			lineNum++;
			int newHeader = mPersistent.getHeader();
			int newTailer = mPersistent.getTailer();
			
			StringBuilder sb = cacheList[newHeader];
			if (sb.Length > 0) {
				sb.Append(sep).Append(msg);
			} else {
				sb.Append(msg);
			}
			
			int nodeIndex = newHeader;
			bool notifyNextStep = (lineNum*2 % LineMax == 0);
			if (lineNum == LineMax) {				
				lineNum = 0;
				
				if (mPersistent.IsListFull()) {
					newTailer = (newTailer + 1) % mPersistent.getListNum();
				}
				
				newHeader = (newHeader + 1) % mPersistent.getListNum();
				//clear
				StringBuilder mb = cacheList[newHeader];
				mb.Remove(0, mb.Length);
			}
						
			if (notifyNextStep) {			
				mPersistent.setNode(nodeIndex, sb.ToString());
				mPersistent.setHeader(newHeader);
				mPersistent.setTailer(newTailer);
				mPersistent.saveData();
			}
			
			return true;
		}
	}
	
		
	/// <summary>
	/// While the ring is empty, ticks 1 to 4 return null and tick 5 closes the partly filled header
	/// slot early, so short bursts still get sent. E.g. header = tailer = 3 with 7 lines in slot 3:
	/// tick 5 saves slot 3, header becomes 4, and MsgInfo(3, those lines) is returned. The tail
	/// slot is not marked as taken, so it is returned on every tick until deleted.
	/// </summary>
	public MsgInfo GetMsgInfo() {
		lock (locker) {
			idleCycle++;
			if (mPersistent.IsEmpty() && idleCycle < CycleMax) {
				return null;
			}

			int newHeader = mPersistent.getHeader();
			int newTailer = mPersistent.getTailer();
			if (mPersistent.IsEmpty() && idleCycle == CycleMax) {
				idleCycle = 0;
				
				StringBuilder mb = cacheList[newHeader];
				if (mb == null || mb.Length == 0) {
					return null;
				}

				mPersistent.setNode(newHeader, mb.ToString());
				newHeader = (newHeader + 1) % mPersistent.getListNum();
				mPersistent.setHeader(newHeader);
				mPersistent.setTailer(newTailer);
				mPersistent.saveData();
			}
			
			idleCycle = 0;
			StringBuilder s1 = cacheList[newTailer];
			return new MsgInfo(newTailer, s1.ToString());
		}
	}
	
	/// <summary>
	/// Clears the slot by index. If it was the tail, the tail walks over empty slots but never past
	/// the header. E.g. tail 3, header 6, slot 4 already empty: deleting 3 moves the tail to 5.
	/// </summary>
	public void DeleteSendedMsg( MsgInfo info ) {
		if (info == null || info.MsgVal == null || 
			info.MsgKey < 0 || info.MsgKey >= mPersistent.getListNum()) {
			return;
		}
		
		lock (locker) {
			StringBuilder sb = cacheList[info.MsgKey];
			sb.Remove(0, sb.Length);
			
			int newHeader = mPersistent.getHeader();
			int newTailer = mPersistent.getTailer();
			
			if (info.MsgKey == newTailer) {
				while (newTailer != newHeader && cacheList[newTailer].Length == 0) {
					newTailer = (newTailer + 1) % mPersistent.getListNum();
				}
			}
			
			mPersistent.setNode(info.MsgKey, sb.ToString());
			mPersistent.setHeader(newHeader);
			mPersistent.setTailer(newTailer);
			mPersistent.saveData();
		}
	}
	
	/// <summary>
	/// Saves the open slot, whose newest lines may not have reached a checkpoint, then empties
	/// cacheList, so LoadData is needed before the buffer is used again.
	/// </summary>
	public void SaveData() {
		lock (locker) {
			int newHeader = mPersistent.getHeader();
			int newTailer = mPersistent.getTailer();
			
			mPersistent.setNode(newHeader, cacheList[newHeader].ToString());
			mPersistent.setHeader(newHeader);
			mPersistent.setTailer(newTailer);
			mPersistent.saveData();
			
			this.lineNum = 0;
			this.idleCycle = 0;
			cacheList.Clear();
		}
	}
}


public class MsgPersistent
{

	private static readonly int ListNum = 13;
	private static readonly string LOG_UPLOAD_KEY = "log_upload_key";
	private static readonly string HEADER_KEY = LOG_UPLOAD_KEY + "_HEADER";
	private static readonly string TAILER_KEY = LOG_UPLOAD_KEY + "_TAILER";
	
	private int header;
	private int tailer;
	private Dictionary<string, string> dataDict = new Dictionary<string, string>();
	
	public MsgPersistent ()
	{
		dataDict.Clear();
	}

	/// <summary>
	/// Writes every entry as an attribute of one XML element, with CR LF turned into ---- and the
	/// value escaped, and replaces biLogs.txt under EntryPoint.Instance.AssetsPath.
	/// </summary>
	public void saveData() {
		SecurityElement se = new SecurityElement("tag", "text");
		foreach(KeyValuePair<string, string> data in dataDict) {
			string value = data.Value;
			value = SecurityElement.Escape(value.Replace ("\r\n", "----"));
			se.AddAttribute (data.Key, value);
		}
		
		string filePath = Path.Combine (EntryPoint.Instance.AssetsPath, "biLogs.txt");
		if (File.Exists (filePath)) {
			File.Delete(filePath);
		}
			
		StreamWriter sw = File.CreateText (filePath);
		sw.Write (se.ToString());
		sw.Close ();
	}
	
	/// <summary>
	/// Turns ---- back into CR LF, so a message that itself contained ---- reloads with a line
	/// break there. With no file or no index entries, header and tailer start at 0.
	/// </summary>
	public void loadData() {
		dataDict.Clear();
		string filePath = Path.Combine (EntryPoint.Instance.AssetsPath, "biLogs.txt");
		if (File.Exists (filePath)) {
			SecurityElement se = SecurityXml.FromString (StreamingAssetHelper.ReadFileText(filePath));

			foreach( DictionaryEntry item in se.Attributes) {
				string nValue = se.Attribute(item.Key.ToString());
				nValue = nValue.Replace ("----", "\r\n");
				dataDict[item.Key.ToString()] = nValue;
			}
		}
			
		header	= !dataDict.ContainsKey(HEADER_KEY) ? 0 : Convert.ToInt32( dataDict[HEADER_KEY] );
		tailer	= !dataDict.ContainsKey(TAILER_KEY) ? 0 : Convert.ToInt32( dataDict[TAILER_KEY] );
	}

	public int getListNum() 
	{
		return ListNum;
	}
	
	public int getHeader() 
	{
		return header;
	}

	public void setHeader(int header) 
	{
		this.header = header;
		dataDict[HEADER_KEY] = header.ToString();
	}

	public int getTailer() 
	{
		return tailer;
	}

	public void setTailer(int tailer) 
	{
		this.tailer = tailer;
		dataDict[TAILER_KEY] = tailer.ToString();
	}
	
	public string getNode(int nodeIndex) 
	{
		string key = LOG_UPLOAD_KEY + nodeIndex;
		return ( !dataDict.ContainsKey(key) )? null : dataDict[key];
	}

	public void setNode(int nodeIndex, string ValueType) 
	{
		string key = LOG_UPLOAD_KEY + nodeIndex;
		dataDict[key] = ValueType;
	}

	/// <summary>
	/// Full when the slot after the header is the tail, e.g. header 12 and tailer 0; the header's
	/// next move would land on unsent data.
	/// </summary>
	public bool IsListFull() 
	{
		return (header + 1) % ListNum == tailer;
	}
	
	public bool IsEmpty() 
	{
		return header == tailer;
	}		
}


class UploadLog
{
	private static MsgManager msgManager;
 
	public static bool Init(string gameId, string logurl) { 
		
		if(logurl==null||logurl.Equals(string.Empty))
		{
			return false; 
		}
		
		msgManager = new MsgManager(gameId, logurl);
		msgManager.OnInit();

		return true;
	}
	
	public static void UnInit()
	{
		if ( msgManager != null ) {
			msgManager.Stop();
			msgManager = null;
		}
	}
			
	/// <summary>
	/// Null or empty messages, and any logged before Init or after UnInit, are dropped.
	/// </summary>
	public static void LogMsg(string serverId, string msg)
	{
		if(msg==null||msg.Equals(string.Empty))
		{
			return;
		} 
		
		if (msgManager != null) {
			msgManager.LogMsg (msg);
		}
	} 
}	


} 
