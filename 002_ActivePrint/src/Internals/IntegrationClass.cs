using InTheHand.Win32;

namespace ActivePrint.Internals
{
	/// <summary>
	/// Shell integration: the client's commands for every file, registered under HKCR\*\shell,
	/// each starting ActivePrintExecutable with its verb and the file.
	/// </summary>
	internal class IntegrationClass
	{
		private static readonly string[] Verbs = { "Queue", "SilentQueue", "WirelessSend" };

		public static bool IntegrationEnabled
		{
			set
			{
				foreach (string verb in Verbs)
				{
					string path = @"*\shell\ActivePrint" + verb;
					if (value)
					{
						RegistryKey command = Registry.ClassesRoot.CreateSubKey(path + @"\command");
						command.SetValue(string.Empty, "\"" + Settings.Default.ActivePrintExecutable + "\" " + verb + " \"%1\"");
						command.Close();
					}
					else
					{
						// CreateSubKey first, so removing integration that was never added does not throw.
						Registry.ClassesRoot.CreateSubKey(path).Close();
						Registry.ClassesRoot.DeleteSubKeyTree(path);
					}
				}
			}
		}
	}
}
