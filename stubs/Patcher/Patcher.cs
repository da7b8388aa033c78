// Stand-in for the maker's patcher (PatcherSpace.Patcher): each stage runs on a worker thread against local folders; an update server is a folder holding "version" (a number) and one folder per version with the files that version brings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace PatcherSpace
{
	public class Patcher
	{
		public enum ErrorCode
		{
			OK,
			Cancel,
			Restart,
			NetworkError,
			IOError
		}

		public enum OBBErrorCode
		{
			OBBErrorCode_None,
			OBBErrorCode_Valid
		}

		public enum UpdateStage
		{
			None,
			InitResource,
			PackUpdate,
			ExpansionPackUpdate,
			Update
		}

		public struct VersionInfo
		{
			public readonly int number;

			public VersionInfo(int number)
			{
				this.number = number;
			}

			public static VersionInfo MakeInvalid()
			{
				return new VersionInfo(-1);
			}
		}

		public class PatcherConfig
		{
			public VersionInfo minimumVersion;
			public string resourcePath;
			public string previewPath;
			public VersionInfo resBaseVersion;
			public bool resBaseCanDowngrade;
			public string resBasePath;
			public string cachePath;
			public string stringTableContent;
			public string packprefix;
			public string packext;
			public string project;
			public string address;
			public string backup_address;
			public string newVersionFromDirInfo;
			public bool previewSwitch;
			public bool isEvaluation;
			public bool packUpdate;
			public string pack_address;
			public string pack_backup_address;
			public string pack_backup_ip;
			public string pack_res_md5;
			public string pack_eval_res_md5;
			public VersionInfo pack_res_ver;
			public VersionInfo pack_eval_res_ver;
			public bool obbUpdate;
			public string obb_local_path;
			public string pubkey;
			public string obb_address;
			public string obb_backup_address;
			public string obb_backup_ip;
		}

		private static Patcher s_instance;
		private readonly object m_lock = new object();
		private PatcherConfig m_config;
		private StringTable m_strings = new StringTable(string.Empty);
		private volatile bool m_busy;
		private ErrorCode m_errorCode;
		private string m_errorText = string.Empty;
		private string m_statusText = string.Empty;
		private UpdateStage m_stage;
		private long m_totalSize;
		private long m_doneSize;

		public static Patcher instance()
		{
			if (s_instance == null)
				s_instance = new Patcher();
			return s_instance;
		}

		public void setup(PatcherConfig config, string resBaseRelativePath)
		{
			m_config = config;
			m_strings = new StringTable(config.stringTableContent ?? string.Empty);
			m_errorCode = ErrorCode.OK;
		}

		public bool isBusy()
		{
			return m_busy;
		}

		public ErrorCode getErrorCode()
		{
			lock (m_lock)
				return m_errorCode;
		}

		public string getErrorText()
		{
			lock (m_lock)
				return m_errorText;
		}

		public string getStatusText()
		{
			lock (m_lock)
				return m_statusText;
		}

		public UpdateStage getUpdateStage()
		{
			lock (m_lock)
				return m_stage;
		}

		public long getUpdateTotalSize()
		{
			lock (m_lock)
				return m_totalSize;
		}

		public double getTotalProgress()
		{
			lock (m_lock)
				return m_totalSize > 0 ? (double)m_doneSize / m_totalSize : (m_busy ? 0.0 : 1.0);
		}

		public OBBErrorCode getObbErrorCode()
		{
			return OBBErrorCode.OBBErrorCode_None;
		}

		public bool needActiveOBB()
		{
			return false;
		}

		public bool isOBBFileEixst()
		{
			return false;
		}

		public void deleteObbFile()
		{
		}

		public void validateXAPKZipFiles(Action<Exception> onException)
		{
			Run(UpdateStage.None, onException, NoObb);
		}

		public void uncompressXAPKZipFile(Action<Exception> onException)
		{
			Run(UpdateStage.None, onException, NoObb);
		}

		public void startObbCDNDownload(Action<Exception> onException)
		{
			Run(UpdateStage.None, onException, NoObb);
		}

		public void startObbDownload(Action<Exception> onException)
		{
			Run(UpdateStage.None, onException, NoObb);
		}

		public void startInitResource(Action<Exception> onException)
		{
			Run(UpdateStage.InitResource, onException, delegate
			{
				Status("checking resources");
				int local = ReadVersion(m_config.resourcePath);
				if (local < 0 || local < m_config.resBaseVersion.number)
				{
					Status("initializing resources");
					if (Directory.Exists(m_config.resBasePath))
						CopyFolders(new string[] { m_config.resBasePath }, m_config.resourcePath);
					WriteVersion(Math.Max(m_config.resBaseVersion.number, 0));
				}
				Status("resources ready");
			});
		}

		public void startPackUpdate(Action<Exception> onException)
		{
			Run(UpdateStage.PackUpdate, onException, delegate
			{
				int target = (m_config.isEvaluation ? m_config.pack_eval_res_ver : m_config.pack_res_ver).number;
				if (target < 0 || ReadVersion(m_config.resourcePath) >= target)
					return;
				string server = FindServer(m_config.pack_address, m_config.pack_backup_address);
				if (server == null)
					return;
				Status("downloading pack");
				CopyFolders(new string[] { Path.Combine(server, target.ToString()) }, m_config.resourcePath);
				WriteVersion(target);
				Status("update finished");
			});
		}

		public void startExpansionPackUpdate(Action<Exception> onException)
		{
			Run(UpdateStage.ExpansionPackUpdate, onException, delegate
			{
				if (string.IsNullOrEmpty(m_config.address))
					return;
				string server = FindServer(m_config.address, m_config.backup_address);
				if (server == null)
					return;
				string expansion = Path.Combine(server, "expansion");
				if (Directory.Exists(expansion))
				{
					Status("downloading expansion packs");
					CopyFolders(new string[] { expansion }, Path.Combine(m_config.resourcePath, "expansion"));
				}
			});
		}

		public void startAutoUpdate(Action<Exception> onException)
		{
			Run(UpdateStage.Update, onException, delegate
			{
				Status("checking for updates");
				if (string.IsNullOrEmpty(m_config.address))
				{
					Status("resources up to date");
					return;
				}
				string server = FindServer(m_config.address, m_config.backup_address);
				if (server == null)
					return;
				int latest = ReadVersion(server);
				if (latest < 0)
				{
					Fail(ErrorCode.NetworkError, "no version on the update server " + server);
					return;
				}
				int local = ReadVersion(m_config.resourcePath);
				List<string> folders = new List<string>();
				for (int v = Math.Max(local, 0) + 1; v <= latest; v++)
					folders.Add(Path.Combine(server, v.ToString()));
				if (folders.Count > 0)
				{
					Status("downloading update");
					CopyFolders(folders.ToArray(), m_config.resourcePath);
					WriteVersion(latest);
				}
				Status("resources up to date");
			});
		}

		private void Run(UpdateStage stage, Action<Exception> onException, Action work)
		{
			lock (m_lock)
			{
				m_stage = stage;
				m_errorCode = ErrorCode.OK;
				m_errorText = string.Empty;
				m_totalSize = 0;
				m_doneSize = 0;
			}
			m_busy = true;
			Thread thread = new Thread(delegate()
			{
				try
				{
					work();
				}
				catch (Exception e)
				{
					Fail(ErrorCode.IOError, e.Message);
					if (onException != null)
						onException(e);
				}
				finally
				{
					m_busy = false;
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		private void NoObb()
		{
			Status("no OBB file on this platform");
		}

		private void Status(string key)
		{
			lock (m_lock)
				m_statusText = m_strings[key];
		}

		private void Fail(ErrorCode code, string message)
		{
			lock (m_lock)
			{
				m_errorCode = code;
				m_errorText = message;
				m_statusText = m_strings["update failed"];
			}
		}

		private string FindServer(string address, string backupAddress)
		{
			foreach (string candidate in new string[] { address, backupAddress })
			{
				if (string.IsNullOrEmpty(candidate))
					continue;
				string folder = candidate.StartsWith("file://") ? new Uri(candidate).LocalPath : candidate;
				if (Directory.Exists(folder))
					return folder;
			}
			Fail(ErrorCode.NetworkError, "cannot reach the update server " + address);
			return null;
		}

		private static int ReadVersion(string folder)
		{
			int version;
			string file = Path.Combine(folder, "version");
			if (File.Exists(file) && int.TryParse(File.ReadAllText(file).Trim(), out version))
				return version;
			return -1;
		}

		private void WriteVersion(int version)
		{
			Directory.CreateDirectory(m_config.resourcePath);
			File.WriteAllText(Path.Combine(m_config.resourcePath, "version"), version.ToString());
		}

		private void CopyFolders(string[] sources, string destination)
		{
			List<KeyValuePair<string, string>> files = new List<KeyValuePair<string, string>>();
			long total = 0;
			foreach (string source in sources)
			{
				if (!Directory.Exists(source))
					throw new DirectoryNotFoundException("missing update folder " + source);
				foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
				{
					string relative = Path.GetRelativePath(source, file);
					if (relative == "version")
						continue;
					files.Add(new KeyValuePair<string, string>(file, Path.Combine(destination, relative)));
					total += new FileInfo(file).Length;
				}
			}
			lock (m_lock)
			{
				m_totalSize = total;
				m_doneSize = 0;
			}
			foreach (KeyValuePair<string, string> file in files)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(file.Value));
				File.Copy(file.Key, file.Value, true);
				lock (m_lock)
					m_doneSize += new FileInfo(file.Value).Length;
			}
		}
	}
}
