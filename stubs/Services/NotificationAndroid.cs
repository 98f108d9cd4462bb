// Stand-in for the Android local-notification plugin (component on the object "NotificationAndroid"): records and prints the notifications it is asked to schedule.
using Services;
using UnityEngine;

public class NotificationAndroid : MonoBehaviour
{
	public void createNotification24(int delaySeconds)
	{
		Schedule("24h", delaySeconds);
	}

	public void createNotification72(int delaySeconds)
	{
		Schedule("72h", delaySeconds);
	}

	public void createNotification148(int delaySeconds)
	{
		Schedule("148h", delaySeconds);
	}

	void Schedule(string which, int delaySeconds)
	{
		ServiceLog.Write("[Notification] schedule " + which + " reminder in " + delaySeconds + " s");
	}
}
