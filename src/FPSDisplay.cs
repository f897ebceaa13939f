/*
 * Once enabled, captures every Unity log message, strips a fixed set of color tags, and writes the
 * message to the "all" log file through FileMgr. Errors and exceptions get their stack trace
 * appended, and exceptions are also kept in infoall.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

public class FPSDisplay : MonoBehaviour
{
	ArrayList infoall;
	public GUISkin skin;

	string[] repl = new string[]{
		"</color>",
		"<color=gray>",
		"<color=yellow>",
		"<color=#ff2200ff>",
		"<color=red>",
		"<color=green>"
	};
	StringBuilder sb = new StringBuilder();
	/// <summary>
	/// Returns the text inside the second bracket pair, or "sys" when there is none. For
	/// "[12:00][net] msg" the first ']' is at 6, the '[' at 7 and the next ']' at 11, giving length
	/// 3 and "net".
	/// </summary>
	string GetTag (string msg)
	{
		string tag = "sys";
		int index = msg.IndexOf (']');
		if(index == -1) {
			return tag;
		}
		
		index = msg.IndexOf ('[', index);
		if(index == -1) {
			return tag;
		}
		
		int endIndex = msg.IndexOf (']', index);
		if(endIndex == -1) {
			return tag;
		}
		
		int length = endIndex - index - 1;
		if(length < 1) {
			return tag;
		}
		
		tag = msg.Substring (index + 1, length);
		return tag;
	}
	
	string ProcessMsg (string msg)
	{
		for (int i = 0, imax = repl.Length; i < imax; ++i) {
			// Only these exact tag strings are removed; any other color tag stays in the text.
			msg = msg.Replace (repl[i], string.Empty);
		}
		
		return msg;
	}
	void HandleLog (string logString, string stackTrace, LogType type)
	{
		logString = ProcessMsg (logString);
		
		sb.Remove(0, sb.Length);
		sb.AppendLine (logString);
		
		string realLog = string.Empty;
		if (type == LogType.Exception || type == LogType.Error) {
			sb.AppendLine (stackTrace);	
			realLog = sb.ToString();
			if(type == LogType.Exception) {
				infoall.Add(realLog);
			}
		} else {
			realLog = sb.ToString();
		}
		
		FileMgr.WriteToLogFile ( "all" , realLog);
	}
	void OnEnable ()
	{
		infoall = new ArrayList ();
		Application.RegisterLogCallback(HandleLog);
		Log.D("游戏启动");
	}
}
