// Stand-in for the native ZipUtil plugin: unzips an archive into a folder over System.IO.Compression, overwriting files.
using System.IO;
using System.IO.Compression;

public static class ZipUtil
{
	public static void Unzip(string zipFilePath, string location)
	{
		using (var archive = ZipFile.OpenRead(zipFilePath)) {
			foreach (var entry in archive.Entries) {
				var path = Path.Combine(location, entry.FullName);
				if (entry.Name.Length == 0) {
					Directory.CreateDirectory(path);
					continue;
				}
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				entry.ExtractToFile(path, true);
			}
		}
	}
}
