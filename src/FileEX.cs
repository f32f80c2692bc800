/*
 * Adds an Exists check on FileInfo that queries the file system on each call.
 */
using System.IO;

public static class FileEX
{
	public static bool Exists(this FileInfo fi)
	{
		return File.Exists(fi.FullName);
	}
}
