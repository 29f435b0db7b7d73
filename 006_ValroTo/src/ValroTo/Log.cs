/*
 * Serialises log writes across threads with a single lock, creating the file on first use and
 * otherwise opening it and seeking to its end before writing the line.
 */
using System;
using com.slg.prosigner.api;
using System.Diagnostics;
using System.Reflection;
using System.IO;

namespace ValroTo
{
	/// <summary>
	/// Appends timestamped lines to ValroTo.log in the folder of the executing assembly.
	/// </summary>
	public class Log
	{
		static object lockObj = new object();

		public static void Write2Log(string msg)
		{
			lock (lockObj)
			{
				try
				{
					DateTime now = DateTime.Now;
					// The timestamp uses local time and the current culture's default format.
					msg = now.ToString() + " " + msg;
					string executablePath = Process.GetCurrentProcess().MainModule.FileName;

					string baseDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

					string logPath = Path.Combine(baseDir, "ValroTo.log");

					if (!File.Exists(logPath))
					{
						using (StreamWriter sw = new StreamWriter(new FileStream(logPath, FileMode.Create, FileAccess.Write)))
						{
							sw.WriteLine(msg);
						}
					}
					else
					{
						using (StreamWriter sw = new StreamWriter(new FileStream(logPath, FileMode.Open, FileAccess.Write)))
						{
							sw.BaseStream.Seek(0, SeekOrigin.End);
							sw.WriteLine(msg);
						}
					}
				}
				catch (Exception ex)
				{
					// Any failure during the write drops the message silently, so logging never
					// throws into the signing flow.
					return;
				}
			}
		}
	}
}
