/*
 * Mirrors Unity log messages into an on-screen NGUI text list and keeps a plain-text copy that can
 * be sent out as a mail link. Initialize spawns the console prefab once, replays any text already
 * buffered and registers LogCallback. LogCallback formats each message twice, coloured for the
 * list and plain for the buffer, and calls Initialize itself if the list is missing. SendLog packs
 * the buffer into the mail body.
 */
using UnityEngine;
using System.Text;

public class DebugConsole : SingletonEx<DebugConsole>
{
	private const int MIN_DEPTH = -570;
	

	public bool enable;
	public bool detailLog;

	private UITextList textList;
	StringBuilder log = new StringBuilder();

	void Start()
	{
		Initialize();

	}

	/// <summary>
	/// Does nothing while a list exists; otherwise text buffered earlier is replayed, followed by a
	/// scene-change marker.
	/// </summary>
	void Initialize()
	{
		if(textList == null) {
			GameObject console = NGUI_Util.AddPrefab("Prefabs/_Debug/DebugConsole");
			console.transform.localPosition = new Vector3(0.0f, 0.0f, MIN_DEPTH);

			textList = console.GetComponentInChildren<UITextList>();

			if(!string.IsNullOrEmpty(log.ToString())) {
				textList.Add(log.ToString());
				textList.Add("[ChangeScene]");
			}

			UIButtonMessage sendLogButton = console.GetComponentInChildren<UIButtonMessage>();
			sendLogButton.target = gameObject;

			console.SetActive(enable);

			Application.RegisterLogCallback(LogCallback);
		}
	}

	/// <summary>
	/// NGUI hex colours, indexed by the integer value of LogType.
	/// </summary>
	static string[] color = new string[] {"FF0000", "FF0000", "FFE400", "FFFFFF", "FF0000"};

	public void LogCallback (string condition, string stackTrace, LogType type)
	{
		// Warnings are dropped from both the list and the buffer.
		if(type == LogType.Warning)
			return;

		string str;

		if(detailLog) {
			if(type == LogType.Error || type == LogType.Exception) {
				str = string.Format("[{0}][{1}][-] {2}\n{3}", color[(int)type], type, condition, stackTrace);
			} else {
				str = string.Format("[{0}][{1}][-] {2}", color[(int)type], type, condition);
			}
		} else {
			str = string.Format("[{0}][{1}][-] {2}", color[(int)type], type, condition);
		}

		if (textList == null) {
			Initialize();
		}
		textList.Add(str);

		str = string.Format("[{0}] {1}\n", type, condition);
		log.Append(str);
	}

	void SendLog()
	{
		string uriStr = "mailto:console@logs.example?subject={0}&body={1}";
		// EscapeURL encodes spaces as '+', which mail links do not read as spaces, so they are
		// swapped for %20.
		string subject = WWW.EscapeURL(string.Format("[{0}] MKPP Log", System.DateTime.Now)).Replace("+","%20");
		string body = WWW.EscapeURL(string.Format("platform : {0}\r\nunity version : {1}\r\n{2}\r\n", Application.platform.ToString(), Application.unityVersion, log.ToString())).Replace("+","%20");

		uriStr = string.Format(uriStr, subject, body);

		Application.OpenURL(uriStr);
	}

}
