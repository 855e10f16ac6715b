using System.IO;

namespace ActivePrint.Helpers
{
	/// <summary>
	/// Reads and writes whole files at once.
	/// </summary>
	internal class FileEx
	{
		public static byte[] ReadAllBytes(string path)
		{
			using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				byte[] data = new byte[fs.Length];
				int total = 0;
				while (total < data.Length)
				{
					int read = fs.Read(data, total, data.Length - total);
					if (read == 0)
						break;
					total += read;
				}
				return data;
			}
		}

		/// <summary>
		/// Replaces the file when it exists.
		/// </summary>
		public static void WriteAllBytes(string path, byte[] data)
		{
			using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
			{
				fs.Write(data, 0, data.Length);
			}
		}
	}
}
