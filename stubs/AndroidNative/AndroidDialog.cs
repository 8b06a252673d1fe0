// Stand-in for the Android Native plugin's dialogs and message pop-ups: recorded, and answered with the result the host sets (default YES, the positive button).
using System;
using System.Collections.Generic;
using UnityEngine;

public enum AndroidDialogResult { YES, NO, RATED, REMIND, DECLINED, CLOSED }

public class AndroidDialog
{
	/// <summary>The button the person at the device presses; YES (the positive button) by default.</summary>
	public static AndroidDialogResult Answer = AndroidDialogResult.YES;
	/// <summary>Every dialog shown.</summary>
	public static List<AndroidDialog> Shown = new List<AndroidDialog>();

	public string title, message, yes, no;
	public event Action<AndroidDialogResult> ActionComplete;

	static AndroidDialog()
	{
		EngineHost.Resetting += () => { Answer = AndroidDialogResult.YES; Shown.Clear(); };
	}

	public static AndroidDialog Create(string title, string message, string yes, string no)
	{
		var dialog = new AndroidDialog { title = title, message = message, yes = yes, no = no };
		Shown.Add(dialog);
		AN_Frames.Later(() =>
		{
			if (dialog.ActionComplete != null) dialog.ActionComplete(Answer);
		});
		return dialog;
	}
}

public static class AN_PoupsProxy
{
	/// <summary>Every message shown: title and text.</summary>
	public static List<KeyValuePair<string, string>> Messages = new List<KeyValuePair<string, string>>();

	static AN_PoupsProxy()
	{
		EngineHost.Resetting += () => Messages.Clear();
	}

	public static void showMessage(string title, string message)
	{
		Messages.Add(new KeyValuePair<string, string>(title, message));
		Debug.Log("Android message: " + title + " " + message);
	}
}
