/*
 * Carries one text message as event data, set by the constructor and then only readable.
 */
using System;

namespace GarvaTo.Sql.ScriptsGenerator
{
	#region Log Event Arguments Class
	public class LogEventArgs : EventArgs
	{
		private string m_message;

		public LogEventArgs(string message)
		{
			m_message = message;
		}

		public string Message
		{
			get { return m_message; }
		}
	}
	#endregion

}
