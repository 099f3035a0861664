/*
 * Deletes a directory tree depth-first. Each file has its attributes reset to Normal before
 * deletion, then subdirectories recurse, and finally the emptied directory itself is removed.
 */
using System.IO;

public static class DirectoryExtension
{
	public static void DeleteDirectory(string target_dir)
	{
		string[] files = Directory.GetFiles(target_dir);
		string[] dirs = Directory.GetDirectories(target_dir);

		foreach (string file in files)
		{
			File.SetAttributes(file, FileAttributes.Normal);
			File.Delete(file);
		}

		foreach (string dir in dirs)
		{
			DeleteDirectory(dir);
		}

		Directory.Delete(target_dir, false);
	}
}
