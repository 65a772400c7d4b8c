/*
 * Opens files as FileStreams that let other readers share them, each with an 8192-byte buffer, and
 * reads a whole file into a byte array. The read keeps going if the file holds more than its
 * reported length, and returns null on failure.
 */
using System.IO;

using libmpv.Extensions;

public static class FileExtensions {
    public static System.IO.FileStream OpenRead(this string path)
	{
		return new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 8192, System.IO.FileOptions.None);
	}

    public static System.IO.FileStream OpenWrite(this string path)
	{
		return new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read, 8192, System.IO.FileOptions.None);
	}

    public static System.IO.FileStream OpenAppend(this string path)
	{
		return new System.IO.FileStream(path, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.Read, 8192, System.IO.FileOptions.None);
	}

    public static byte[] ReadAllBytes(this string path)
	{
		if (path.IsNullOrEmpty())
			return null;
		try {
			using (System.IO.FileStream stream = OpenRead(path)) {
				long length = stream.Length;
				// Files under 3 bytes yield null, as do an empty path and any exception caught
				// below.
				if (length < 3L)
					return null;
				byte[] buffer = new byte[(int)length];
				int offset = 0;
				using (BinaryReader reader = new System.IO.BinaryReader(stream)) {
					int read;
					do {
						read = reader.Read(buffer, offset, (int)length - offset);
						offset += read;
						// A full buffer grows by 8192 bytes so reading can continue. For a 10-byte
						// file, the buffer fills, grows to 8202, and the next read returns 0.
						if (offset == length) {
							length += 8192L;
							byte[] grown = new byte[(int)length];
							System.Buffer.BlockCopy(buffer, 0, grown, 0, offset);
							buffer = grown;
						}
					} while (read != 0);
				}
				// Drops unused capacity, so the 10-byte example returns exactly 10 bytes.
				if (buffer.Length != offset) {
					byte[] trimmed = new byte[offset];
					System.Buffer.BlockCopy(buffer, 0, trimmed, 0, offset);
					buffer = trimmed;
				}
				return buffer;
			}
		} catch {
		}
		return null;
	}
}
