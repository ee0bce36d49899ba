// Stand-in for the Unity engine's coroutines and waits (YieldInstruction, WaitForSeconds, Coroutine)
// and WWW, which does a real HTTP GET on loopback addresses only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal int lastFrame;
		object waitingOn;
		float resumeAt;

		internal bool Ready() => waitingOn switch
		{
			WaitForSeconds _ => Time.time >= resumeAt,
			Coroutine c => c.done,
			WWW w => w.isDone,
			_ => true,
		};

		// Runs the routine up to its next yield.
		internal void Advance()
		{
			lastFrame = Scene.frame;
			while (stack.Count > 0)
			{
				var top = stack.Peek();
				if (!top.MoveNext()) { stack.Pop(); continue; }
				waitingOn = top.Current;
				if (waitingOn is IEnumerator nested) { stack.Push(nested); continue; }
				if (waitingOn is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				return;
			}
			done = true;
		}
	}

	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> request;

		public WWW(string url)
		{
			this.url = url;
			if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || !IsLoopback(uri))
				request = Task.FromException<string>(new InvalidOperationException("only loopback addresses are reached: " + url));
			else
				request = client.GetStringAsync(uri);
		}

		static bool IsLoopback(Uri uri) => uri.IsLoopback || (IPAddress.TryParse(uri.Host, out var ip) && IPAddress.IsLoopback(ip));

		public string url { get; }
		public bool isDone => request.IsCompleted;
		/// <summary>
		/// Progress jumps from 0 to 1 when the request completes, where Unity reports the fraction
		/// downloaded so far.
		/// </summary>
		public float progress => isDone ? 1 : 0;
		public string text => request.IsCompletedSuccessfully ? request.Result : "";
		public string error => request.IsFaulted ? request.Exception.GetBaseException().Message : null;
	}
}
