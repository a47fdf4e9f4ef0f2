/*
 * Appends messages to a desktop log file, or deletes it to restart the log.
 */
using System;
using System.IO;

public class LogWriter
{
	public static void DeleteLogFile()
	{
		// Deleting a missing file raises no error.
		File.Delete(LogFilePath);
	}

	public static string LogFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\lognro.txt";

	public static void AppendLogLine(string message)
	{
		// Creates the file if it does not exist.
		File.AppendAllText(LogFilePath, message + Environment.NewLine);
	}
}
