/*
 * Queues actions to run on whichever thread calls runUIActions, or runs them on the thread pool
 * with exceptions discarded.
 */
using System;
using System.Collections.Generic;
using System.Threading;



namespace Snippets
{
	public static class ThreadTools
	{
		static List<Action> uiActions=new List<Action>();

		static ThreadTools ()
		{
		}
		
		
		static void runWithNoExceptions(Action act)
		{
			try
			{
				act();
			}
			catch
			{
				
			}
			
		}
		
		///<summary>Queued here; runUIActions runs it on the main thread, once per frame</summary>
		public static void runInUIThread(Action act)
		{
			lock(uiActions) uiActions.Add(act);
		}

		/// <summary>
		/// Copies and clears the queue under the lock, then runs the copies outside it, so actions
		/// queued meanwhile wait for the next call.
		/// </summary>
		public static void runUIActions()
		{
			List<Action> acts;
			lock(uiActions)
			{
				acts=new List<Action>(uiActions);
				uiActions.Clear();
			}
			foreach(Action act in acts)
				act();
		}
		public static void runInThreadPool(Action act)
		{
			ThreadPool.QueueUserWorkItem((state) =>
                        {
				runWithNoExceptions(act);
			});
		}	
	
	}
}
