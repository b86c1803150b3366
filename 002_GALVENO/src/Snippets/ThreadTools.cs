using System;
using System.Threading;



namespace Snippets
{
	public static class ThreadTools
	{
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
		
		public static void runInUIThread(Action act)
		{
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
