// Stand-in for the Android Native plugin's local notifications: scheduled ones are recorded until cancelled.
using System.Collections.Generic;

public class AN_LocalNotificationTemplate
{
	public int id;
	public string title;
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	/// <summary>The notifications scheduled and not cancelled.</summary>
	public List<AN_LocalNotificationTemplate> LocalNotifications = new List<AN_LocalNotificationTemplate>();
	int m_LastId;

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		var n = new AN_LocalNotificationTemplate { id = ++m_LastId, title = title };
		LocalNotifications.Add(n);
		return n.id;
	}

	public void CancelLocalNotification(int id, bool clearFromPrefs = true)
	{
		LocalNotifications.RemoveAll(n => n.id == id);
	}
}
