/*
 * Wraps GZip compression from System.IO.Compression for strings, byte arrays, streams and files.
 * The string helpers turn text into UTF-8 bytes, compress them and encode the result as Base64,
 * and the reverse method undoes those steps in the opposite order. The byte-array helpers copy
 * data through in-memory streams into the stream helpers. MyCompress, MyDecompress and Unzip write
 * and read the same gzip format directly. Myshrink and Mydeshrink only reorder bytes, and the
 * DirectoryInfo and FileInfo overloads write gzip files on disk.
 */
using System.IO;
using System.IO.Compression;
using System;
using System.Text;

namespace ZALVOTRA {
	public static class Comp{

		public static string CompressToBase64(this string data)
			{return Convert.ToBase64String(Encoding.UTF8.GetBytes(data).Compress());}

		public static string DecompressFromBase64(this string data)
			{return Encoding.UTF8.GetString(Convert.FromBase64String(data).Decompress());}

		public static byte[] Compress(this byte[] data){
			using (var stream = new MemoryStream(data)) 
			using (var outputStream = new MemoryStream()) {
				stream.CompressTo(outputStream);
				// The array is read after CompressTo returns because the gzip trailer is written
				// only when the GZipStream is disposed. ToArray still works on the MemoryStream
				// after that disposal closes it.
				return outputStream.ToArray();
			}
		}

		public static byte[] Decompress(this byte[] data){
			using (var stream = new MemoryStream(data))
			using (var outputStream = new MemoryStream()){
				stream.DecompressTo(outputStream);
				return outputStream.ToArray();
			}
		}

		/// <summary>
		/// Disposing the GZipStream also closes outputStream, because leaveOpen is not passed.
		/// Callers can still read a MemoryStream with ToArray but cannot write to it again.
		/// </summary>
		public static void CompressTo(this Stream stream, Stream outputStream){
			using (var gzipStream = new GZipStream(outputStream, CompressionMode.Compress)) {
				stream.CopyTo(gzipStream);
				gzipStream.Flush();
			}
		}
		
		/// <summary>
		/// Disposing the GZipStream closes the input stream too, while outputStream stays open for
		/// the caller.
		/// </summary>
		public static void DecompressTo(this Stream stream, Stream outputStream){
            using (var gzipStream = new GZipStream(stream, CompressionMode.Decompress))
                gzipStream.CopyTo(outputStream);
		}

		/// <summary>
		/// Decompresses and decodes the text as UTF-8 in one pass, giving the same result as
		/// DecompressFromBase64 without the Base64 step.
		/// </summary>
		public static string Unzip(byte[] compressed)
		{
			string data = null;
			using (var stream = new MemoryStream(compressed))
			using (var gzipStream = new GZipStream(stream, CompressionMode.Decompress))
			using (var reader = new StreamReader(gzipStream, Encoding.UTF8))
				data = reader.ReadToEnd();
			return data;
		}

		public static byte[] MyCompress(byte[] data)
		{
			using (var outStream = new MemoryStream())
			using (var zipStream = new GZipStream(outStream, CompressionMode.Compress))
			{
				zipStream.Write(data, 0, data.Length);
				// Close writes the gzip trailer and closes outStream, so ToArray must come after
				// it to return a complete archive.
				zipStream.Close();
				return outStream.ToArray();
			}
		}

		public static byte[] MyDecompress(byte[] data)
		{

			using (var inStream = new MemoryStream(data))
			using (var zipStream = new GZipStream(inStream, CompressionMode.Decompress))
			using (var outStream = new MemoryStream())
			{
				zipStream.CopyTo(outStream);
				return outStream.ToArray();
			}
		}

		/// <summary>
		/// Array.Copy throws if start plus length runs past the end of source.
		/// </summary>
		private static byte[] Slice(int start, int length, byte[] source)
		{
			byte[] data = new byte[length];
			Array.Copy(source, start, data, 0, length);
			return data;
		}

		/// <summary>
		/// Splits the first nine twelfths of the array into chunks and writes them back in reverse
		/// order, leaving the rest untouched. For a length of 25, chunkSize is 2, so bytes 0 to 17
		/// are reordered as chunks 8, 7, …, 0, and bytes 18 to 24 are copied unchanged. Lengths
		/// under 12 give chunkSize 0 and a plain copy.
		/// </summary>
		public static byte[] Myshrink(byte[] data)
		{
			int chunkSize = data.Length / 12;
			byte[] chunk0 = Slice(0,chunkSize,data);
			byte[] chunk1 = Slice(1*chunkSize,chunkSize,data);
			byte[] chunk2 = Slice(2*chunkSize,chunkSize,data);
			byte[] chunk3 = Slice(3*chunkSize,chunkSize,data);
			byte[] chunk4 = Slice(4*chunkSize,chunkSize,data);
			byte[] chunk5 = Slice(5*chunkSize,chunkSize,data);
			byte[] chunk6 = Slice(6*chunkSize,chunkSize,data);
			byte[] chunk7 = Slice(7*chunkSize,chunkSize,data);
			byte[] chunk8 = Slice(8*chunkSize,chunkSize,data);
			// The copy keeps the tail after 9*chunkSize, which the loops below never overwrite.
			byte[] all = new byte[data.Length];
			Array.Copy(data,all,data.Length);
			int j = 0;
			for(int i=0;i<chunkSize;i++){
				all[j] = chunk8[i];
				j++;
			}
			for(int i=0;i<chunkSize;i++){
				all[j] = chunk7[i];
				j++;
			}
			for(int i=0;i<chunkSize;i++){
				all[j] = chunk6[i];
				j++;
			}
			for(int i=0;i<chunkSize;i++){
				all[j] = chunk5[i];
				j++;
			}
			for(int i=0;i<chunkSize;i++){
				all[j] = chunk4[i];
				j++;
			}
			for(int i=0;i<chunkSize;i++){
				all[j] = chunk3[i];
				j++;
			}
			for(int i=0;i<chunkSize;i++){
				all[j] = chunk2[i];
				j++;
			}
			for(int i=0;i<chunkSize;i++){
				all[j] = chunk1[i];
				j++;
			}
			for(int i=0;i<chunkSize;i++){
				all[j] = chunk0[i];
				j++;
			}
			return all;
		}

		/// <summary>
		/// Runs the same steps as Myshrink. Reversing the chunk order twice restores it, so
		/// Mydeshrink(Myshrink(x)) returns x for any length.
		/// </summary>
		public static byte[] Mydeshrink(byte[] data)
		{
			int chunkSize = data.Length / 12;
			byte[] chunk0 = Slice(0, chunkSize, data);
			byte[] chunk1 = Slice(1 * chunkSize, chunkSize, data);
			byte[] chunk2 = Slice(2 * chunkSize, chunkSize, data);
			byte[] chunk3 = Slice(3 * chunkSize, chunkSize, data);
			byte[] chunk4 = Slice(4 * chunkSize, chunkSize, data);
			byte[] chunk5 = Slice(5 * chunkSize, chunkSize, data);
			byte[] chunk6 = Slice(6 * chunkSize, chunkSize, data);
			byte[] chunk7 = Slice(7 * chunkSize, chunkSize, data);
			byte[] chunk8 = Slice(8 * chunkSize, chunkSize, data);

			byte[] all = new byte[data.Length];
			Array.Copy(data, all, data.Length);
			int j = 0;
			for (int i = 0; i < chunkSize; i++)
			{
				all[j] = chunk8[i];
				j++;
			}
			for (int i = 0; i < chunkSize; i++)
			{
				all[j] = chunk7[i];
				j++;
			}
			for (int i = 0; i < chunkSize; i++)
			{
				all[j] = chunk6[i];
				j++;
			}
			for (int i = 0; i < chunkSize; i++)
			{
				all[j] = chunk5[i];
				j++;
			}
			for (int i = 0; i < chunkSize; i++)
			{
				all[j] = chunk4[i];
				j++;
			}
			for (int i = 0; i < chunkSize; i++)
			{
				all[j] = chunk3[i];
				j++;
			}
			for (int i = 0; i < chunkSize; i++)
			{
				all[j] = chunk2[i];
				j++;
			}
			for (int i = 0; i < chunkSize; i++)
			{
				all[j] = chunk1[i];
				j++;
			}
			for (int i = 0; i < chunkSize; i++)
			{
				all[j] = chunk0[i];
				j++;
			}
			return all;
		}
		
		public static void Compress (DirectoryInfo directorySelected)
		{
			// Only files directly in the folder are visited. Hidden files and names ending in .gz
			// are skipped, and File.Create overwrites an existing .gz target.
			foreach (FileInfo fileToCompress in directorySelected.GetFiles()) {
				using (FileStream originalFileStream = fileToCompress.OpenRead()) {
					if ((File.GetAttributes (fileToCompress.FullName) & FileAttributes.Hidden) != FileAttributes.Hidden & fileToCompress.Extension != ".gz") {
						using (FileStream compressedFileStream = File.Create (fileToCompress.FullName + ".gz")) {
							using (GZipStream compressionStream = new GZipStream (compressedFileStream, CompressionMode.Compress)) {
								originalFileStream.CopyTo (compressionStream);
							}
						}
						// Rebuilds the path of the .gz file just written so that its compressed
						// size can be reported.
						FileInfo info = new FileInfo (directorySelected.FullName + Path.DirectorySeparatorChar + fileToCompress.Name + ".gz");
						Console.WriteLine ("" + "Compressed {0} from {1} to {2} bytes.", fileToCompress.Name, fileToCompress.Length.ToString (), info.Length.ToString ());
					}

				}
			}
		}

		public static void Decompress (FileInfo fileToDecompress)
		{
			using (FileStream originalFileStream = fileToDecompress.OpenRead()) {
				string currentFileName = fileToDecompress.FullName;
				// Removes only the last extension, so report.txt.gz becomes report.txt.
				string newFileName = currentFileName.Remove(currentFileName.Length - fileToDecompress.Extension.Length);

				using (FileStream decompressedFileStream = File.Create(newFileName)) {
					using (GZipStream decompressionStream = new GZipStream(originalFileStream, CompressionMode.Decompress)) {
						decompressionStream.CopyTo(decompressedFileStream);
						Console.WriteLine("" + "Decompressed: {0}", fileToDecompress.Name);
					}
				}
			}
		}
	}
}
