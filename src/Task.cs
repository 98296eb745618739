/*
 * Wraps a TaskManager.TaskState created from an enumerator. Start, stop, pause and the Running and
 * Paused queries are forwarded to that state, and its completion is re-raised through this
 * object's Finished event.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

public class Task
{
	public delegate void FinishedHandler(bool manual);

	private TaskManager.TaskState task;

	private Task.FinishedHandler Finished__;

	public event Task.FinishedHandler Finished
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this.Finished__ = (Task.FinishedHandler)Delegate.Combine(this.Finished__, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this.Finished__ = (Task.FinishedHandler)Delegate.Remove(this.Finished__, value);
		}
	}

	public bool Running
	{
		get
		{
			return this.task.Running;
		}
	}

	public bool Paused
	{
		get
		{
			return this.task.Paused;
		}
	}

	public Task(IEnumerator c, bool autoStart = true)
	{
		this.task = TaskManager.CreateTask(c);
		// Subscribes before any start, so a task that finishes at once still reaches Finished.
		this.task.Finished += new TaskManager.TaskState.FinishedHandler(this.TaskFinished);
		// Passing autoStart false lets the caller attach Finished handlers before calling Start.
		if (autoStart)
		{
			this.Start();
		}
	}

	public void Start()
	{
		this.task.Start();
	}

	public void Stop()
	{
		this.task.Stop();
	}

	public void Pause()
	{
		this.task.Pause();
	}

	public void Unpause()
	{
		this.task.Unpause();
	}

	private void TaskFinished(bool manual)
	{
		// Copying the delegate to a local keeps it from becoming null between the check and the
		// call if a handler is removed concurrently. The manual flag is passed through unchanged.
		Task.FinishedHandler finished = this.Finished__;
		if (finished != null)
		{
			finished(manual);
		}
	}
}
