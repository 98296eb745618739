/*
 * Contract to register notifications by id and trigger time, cancel them, clear them, and count
 * received notifications.
 */
using System;

public interface INotification : IDisposable
{
	void Register(int id, DateTime triggerTime, string appName, string title, string content);

	void UnRegister(int id);

	void ClearAll();

	int GetReceiveNotificationCount();
}
