/*
 * Precondition checks that throw on failure: null arguments raise ArgumentNullException, and a
 * missing file raises InvalidDataException.
 */
using System.IO;

namespace EVROVEL.Policlinica.Common
{
	static public class Guard
	{
		static public void FileExists(string filename)
		{
			ArgumentNotNull(filename, "filename");
			if (!File.Exists(filename))
			{
				// FileInfo resolves a relative name against the current working directory, so the
				// message shows where the lookup actually happened.
				var msg = string.Format("File \"{0}\" does not exists. Absolute path: \"{1}\"", filename, new FileInfo(filename).FullName);
				throw new InvalidDataException(msg);
			}
		} // FileExists

		static public void ArgumentNotNull(object arg, string argName)
		{
			if (object.ReferenceEquals(arg, null))
				throw new System.ArgumentNullException(argName);
		}
	} // class Guard
}
