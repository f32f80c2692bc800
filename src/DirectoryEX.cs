/*
 * Copies a directory tree recursively and adds Exists checks that query the file system on every
 * call.
 */
using System.IO;

public static class DirectoryEX
{
	public static bool Exists(this DirectoryInfo di)
	{
		return Directory.Exists(di.FullName);
	}

	public static void CopyTo(this DirectoryInfo di, string destFolderName)
	{
		Copy(di.FullName, destFolderName);
	}

	public static void CopyTo(this DirectoryInfo di, string destFolderName, bool overwrite)
	{
		Copy(di.FullName, destFolderName, overwrite);
	}

	public static void Copy(string sourceFolderName, string destFolderName)
	{
		Copy(sourceFolderName, destFolderName, overwrite: false);
	}

	/// <summary>
	/// Creates saveDirPath when needed, copies the files at this level, then recurses into each
	/// subdirectory with the same overwrite flag. With overwrite false, files already at the
	/// destination are skipped and left unchanged.
	/// </summary>
	public static void Copy(string sourceDirPath, string saveDirPath, bool overwrite)
	{
		if (!Directory.Exists(saveDirPath))
		{
			Directory.CreateDirectory(saveDirPath);
		}
		string[] files = Directory.GetFiles(sourceDirPath);
		foreach (string file in files)
		{
			string destFile = saveDirPath + "/" + Path.GetFileName(file);
			if (overwrite || !File.Exists(destFile))
			{
				File.Copy(file, destFile, overwrite);
			}
		}
		string[] directories = Directory.GetDirectories(sourceDirPath);
		foreach (string directory in directories)
		{
			Copy(directory, saveDirPath + "/" + Path.GetFileName(directory), overwrite);
		}
	}
}
