// Stand-in for the content server's card and tab pictures: one blank transparent PNG made in code.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Backend {
	public static class Png {
		public const int Size = 64;
		public static readonly byte[] Blank = Make (Size, Size);

		static byte[] Make (int width, int height) {
			var raw = new byte[height * (1 + width * 4)];
			var packed = new MemoryStream ();
			using (var z = new ZLibStream (packed, CompressionLevel.Optimal, true))
				z.Write (raw, 0, raw.Length);
			var header = new byte[13];
			PutInt (header, 0, width);
			PutInt (header, 4, height);
			header[8] = 8;
			header[9] = 6;
			var file = new MemoryStream ();
			file.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk (file, "IHDR", header);
			Chunk (file, "IDAT", packed.ToArray ());
			Chunk (file, "IEND", new byte[0]);
			return file.ToArray ();
		}

		static void Chunk (Stream to, string kind, byte[] data) {
			var four = new byte[4];
			PutInt (four, 0, data.Length);
			to.Write (four, 0, 4);
			var typed = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes (kind, 0, 4, typed, 0);
			Array.Copy (data, 0, typed, 4, data.Length);
			to.Write (typed, 0, typed.Length);
			PutInt (four, 0, (int)Crc32 (typed));
			to.Write (four, 0, 4);
		}

		static void PutInt (byte[] b, int at, int v) {
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static uint Crc32 (byte[] data) {
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data) {
				crc ^= b;
				for (int k = 0; k < 8; k++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return ~crc;
		}
	}
}
