/*
 * Stand-in for the phone's main thread: a SynchronizationContext and an IDispatcher that queue work
 * onto the host's own thread. The host runs the queue after each input until the app's work is
 * done: nothing queued and no async void method of the app still running.
 */
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace AndroidHost;

public sealed class UiThread : SynchronizationContext, IDispatcher, IDispatcherProvider
{
	readonly BlockingCollection<Action> queue = new();
	readonly Thread thread = Thread.CurrentThread;
	int operations;

	public bool IsDispatchRequired => Thread.CurrentThread != thread;

	public override void Post(SendOrPostCallback d, object? state) => queue.Add(() => d(state));

	public override SynchronizationContext CreateCopy() => this;

	public override void OperationStarted() => Interlocked.Increment(ref operations);

	public override void OperationCompleted() => Interlocked.Decrement(ref operations);

	public bool Dispatch(Action action)
	{
		queue.Add(action);
		return true;
	}

	public bool DispatchDelayed(TimeSpan delay, Action action)
	{
		Task.Delay(delay).ContinueWith(_ => queue.Add(action));
		return true;
	}

	public IDispatcherTimer CreateTimer() => throw new NotSupportedException("The stand-in host has no dispatcher timer.");

	public IDispatcher GetForCurrentThread() => this;

	/// <summary>
	/// Runs the queued work on this thread until nothing is queued and no async void method is
	/// still running, or until the time is up.
	/// </summary>
	public void RunUntilIdle(TimeSpan timeout)
	{
		var deadline = DateTime.UtcNow + timeout;
		while (DateTime.UtcNow < deadline)
		{
			if (queue.TryTake(out var work, 10))
			{
				work();
			}
			else if (Volatile.Read(ref operations) == 0 && queue.Count == 0)
			{
				return;
			}
		}
	}
}
