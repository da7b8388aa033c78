/*
 * Lazily created singleton for the expansion folder under the persistent assets path; Touch
 * creates the folder if missing.
 */
using System.IO;

public class ExpansionPackManager
{
	private static ExpansionPackManager ms_instance;

	public static ExpansionPackManager Instance
	{
		get
		{
			if (ms_instance == null)
				ms_instance = new ExpansionPackManager();
			return ms_instance;
		}
	}

	public void Touch()
	{
		Directory.CreateDirectory(GetDownloadedDir());
	}

	public string GetDownloadedDir()
	{
		return Path.Combine(EntryPointParam.AssetsPath, "expansion");
	}
}
