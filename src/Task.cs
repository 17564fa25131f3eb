/*
 * Stores an Action and runs it later when Execute is called.
 */
using System;

// Отложенное действие
public class Task : IExecutable
{
	private readonly Action _action;
	public Task(Action action)
	{
		_action = action;
	}

	// Выполняет действие
	public void Execute()
	{
		_action();
	}
}
