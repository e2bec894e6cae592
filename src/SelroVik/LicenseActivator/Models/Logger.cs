/*
 * Keeps an in-memory log of time-stamped lines, locked so worker and UI threads can both write,
 * and passes the whole list to OnLogChanged after each entry.
 */
using System;
using System.Collections.Generic;

namespace SelroVik.LicenseActivator.Models
{

	public delegate void LogChangeEventHandler(List<string> logs);

	public static class Logger
	{
		public static LogChangeEventHandler OnLogChanged;
		
		private static object mutex = new object();

		static List<String> logs = new List<string>();
		
        public static void Log(string message)
        {
			lock (mutex) {
                logs.Add(String.Format("[{0}]: {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), message));
                if (OnLogChanged != null) {
                    // The handler runs inside the lock, on the logging thread.
                    OnLogChanged(logs);
                }
            }
        }
        
	}

}
