// Stand-in for the Android Native plugin's dialogs and message pop-ups: dialogs are answered with the result the host sets (default YES, the positive button), messages logged.
using System;
using UnityEngine;

public enum AndroidDialogResult { YES, NO, RATED, REMIND, DECLINED, CLOSED }

public class AndroidDialog
{
	/// <summary>The button the person at the device presses; YES (the positive button) by default.</summary>
	public static AndroidDialogResult Answer = AndroidDialogResult.YES;
	public event Action<AndroidDialogResult> ActionComplete;

	static AndroidDialog()
	{
		EngineHost.Resetting += () => { Answer = AndroidDialogResult.YES; };
	}

	public static AndroidDialog Create(string title, string message, string yes, string no)
	{
		var dialog = new AndroidDialog();
		AN_Frames.Later(() =>
		{
			if (dialog.ActionComplete != null) dialog.ActionComplete(Answer);
		});
		return dialog;
	}
}

public static class AN_PoupsProxy
{
	public static void showMessage(string title, string message)
	{
		Debug.Log("Android message: " + title + " " + message);
	}
}
