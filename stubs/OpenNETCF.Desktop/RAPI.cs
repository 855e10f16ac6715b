// Stand-in for OpenNETCF.Desktop.Communication.RAPI (ActiveSync's remote API), compiled into 004.
// The connected device is the folder named by ACTIVEPRINT_DEVICE: device path \A\B is <folder>/A/B,
// and the device is connected while that folder exists. Only the members 004 calls are here.
using System;
using System.IO;

namespace OpenNETCF.Desktop.Communication
{
	/// <summary>
	/// A connection to the device. It looks at the device folder once a second, on the message
	/// loop of the thread that made it, and raises ActiveSyncActive when it appears (also when it
	/// is already there at the first look) and ActiveSyncDisconnect when it goes away.
	/// </summary>
	internal class RAPI : IDisposable
	{
		public event ActiveHandler ActiveSyncActive;

		public event DisconnectHandler ActiveSyncDisconnect;

		private System.Windows.Forms.Timer m_watch;
		private bool m_connected;

		public RAPI()
		{
			m_watch = new System.Windows.Forms.Timer();
			m_watch.Interval = 1000;
			m_watch.Tick += new EventHandler(Watch);
			m_watch.Start();
		}

		private static string DeviceFolder
		{
			get { return Environment.GetEnvironmentVariable("ACTIVEPRINT_DEVICE"); }
		}

		public bool DevicePresent
		{
			get { return !string.IsNullOrEmpty(DeviceFolder) && Directory.Exists(DeviceFolder); }
		}

		private void Watch(object sender, EventArgs e)
		{
			bool present = DevicePresent;
			if (present == m_connected)
				return;
			m_connected = present;
			if (present)
			{
				if (ActiveSyncActive != null)
					ActiveSyncActive();
			}
			else if (ActiveSyncDisconnect != null)
				ActiveSyncDisconnect();
		}

		/// <summary>
		/// The desktop path of a device path: \A\B is &lt;device folder&gt;/A/B.
		/// </summary>
		private static string LocalPath(string remoteFileName)
		{
			if (!Directory.Exists(DeviceFolder ?? ""))
				throw new IOException("No device is connected.");
			return Path.Combine(DeviceFolder, remoteFileName.TrimStart('\\').Replace('\\', Path.DirectorySeparatorChar));
		}

		/// <summary>
		/// True when the device holds a file or a folder of that path.
		/// </summary>
		public bool DeviceFileExists(string remoteFileName)
		{
			string path = LocalPath(remoteFileName);
			return File.Exists(path) || Directory.Exists(path);
		}

		public void CopyFileFromDevice(string localFileName, string remoteFileName, bool overwrite)
		{
			File.Copy(LocalPath(remoteFileName), localFileName, overwrite);
		}

		public void CopyFileToDevice(string localFileName, string remoteFileName, bool overwrite)
		{
			File.Copy(localFileName, LocalPath(remoteFileName), overwrite);
		}

		public void Dispose()
		{
			m_watch.Dispose();
		}
	}
}
