// Stand-in for the Unity engine: the PNG reading and writing behind Texture2D.LoadImage and EncodeToPNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
	static class PngDecoder {
		static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

		static int ReadInt(byte[] d, int o) { return (d[o] << 24) | (d[o + 1] << 16) | (d[o + 2] << 8) | d[o + 3]; }

		// Pixels come back bottom row first, as textures store them.
		internal static bool TryDecode(byte[] data, out int width, out int height, out Color32[] pixels) {
			width = height = 0;
			pixels = null;
			if (data == null || data.Length < 33) return false;
			for (int i = 0; i < 8; i++) if (data[i] != Signature[i]) return false;
			int bitDepth = 0, colorType = 0, interlace = 0;
			byte[] palette = null, paletteAlpha = null;
			var idat = new MemoryStream();
			int pos = 8;
			while (pos + 8 <= data.Length) {
				int length = ReadInt(data, pos);
				string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
				int body = pos + 8;
				if (length < 0 || body + length > data.Length) return false;
				if (type == "IHDR") {
					width = ReadInt(data, body);
					height = ReadInt(data, body + 4);
					bitDepth = data[body + 8];
					colorType = data[body + 9];
					interlace = data[body + 12];
				} else if (type == "PLTE") {
					palette = new byte[length];
					Array.Copy(data, body, palette, 0, length);
				} else if (type == "tRNS") {
					paletteAlpha = new byte[length];
					Array.Copy(data, body, paletteAlpha, 0, length);
				} else if (type == "IDAT") {
					idat.Write(data, body, length);
				} else if (type == "IEND") {
					break;
				}
				pos = body + length + 4;
			}
			// Interlaced (Adam7) images make the decode fail in this stub, while Unity's
			// Texture2D.LoadImage reads interlaced PNG files.
			if (width <= 0 || height <= 0 || interlace != 0) return false;
			int channels;
			switch (colorType) {
				case 0: channels = 1; break;
				case 2: channels = 3; break;
				case 3: channels = 1; break;
				case 4: channels = 2; break;
				case 6: channels = 4; break;
				default: return false;
			}
			int bitsPerPixel = channels * bitDepth;
			int stride = (width * bitsPerPixel + 7) / 8;
			int bpp = Math.Max(1, bitsPerPixel / 8);
			byte[] raw;
			idat.Position = 0;
			using (var z = new ZLibStream(idat, CompressionMode.Decompress))
			using (var outStream = new MemoryStream()) {
				try {
					z.CopyTo(outStream);
				} catch (InvalidDataException) {
					return false;
				}
				raw = outStream.ToArray();
			}
			if (raw.Length < (stride + 1) * height) return false;
			var prev = new byte[stride];
			var cur = new byte[stride];
			pixels = new Color32[width * height];
			for (int y = 0; y < height; y++) {
				int rowStart = y * (stride + 1);
				byte filter = raw[rowStart];
				Array.Copy(raw, rowStart + 1, cur, 0, stride);
				Unfilter(filter, cur, prev, bpp);
				int targetRow = (height - 1 - y) * width;
				for (int x = 0; x < width; x++)
					pixels[targetRow + x] = ReadPixel(cur, x, colorType, bitDepth, palette, paletteAlpha);
				byte[] t = prev; prev = cur; cur = t;
			}
			return true;
		}

		static void Unfilter(byte filter, byte[] cur, byte[] prev, int bpp) {
			for (int i = 0; i < cur.Length; i++) {
				int a = i >= bpp ? cur[i - bpp] : 0;
				int b = prev[i];
				int c = i >= bpp ? prev[i - bpp] : 0;
				int add;
				switch (filter) {
					case 1: add = a; break;
					case 2: add = b; break;
					case 3: add = (a + b) >> 1; break;
					case 4: {
						int p = a + b - c;
						int pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
						add = pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
						break;
					}
					default: add = 0; break;
				}
				cur[i] = (byte)(cur[i] + add);
			}
		}

		static int Sample(byte[] row, int index, int bitDepth) {
			switch (bitDepth) {
				case 8: return row[index];
				case 16: return row[index * 2];
				default: {
					int bitPos = index * bitDepth;
					int b = row[bitPos >> 3];
					int shift = 8 - bitDepth - (bitPos & 7);
					int v = (b >> shift) & ((1 << bitDepth) - 1);
					return v;
				}
			}
		}

		static byte Scale(int v, int bitDepth) {
			if (bitDepth >= 8) return (byte)v;
			return (byte)(v * 255 / ((1 << bitDepth) - 1));
		}

		static Color32 ReadPixel(byte[] row, int x, int colorType, int bitDepth, byte[] palette, byte[] paletteAlpha) {
			switch (colorType) {
				case 0: { byte g = Scale(Sample(row, x, bitDepth), bitDepth); return new Color32(g, g, g, 255); }
				case 2: return new Color32((byte)Sample(row, x * 3, bitDepth), (byte)Sample(row, x * 3 + 1, bitDepth), (byte)Sample(row, x * 3 + 2, bitDepth), 255);
				case 3: {
					int i = Sample(row, x, bitDepth);
					if (palette == null || i * 3 + 2 >= palette.Length) return new Color32(0, 0, 0, 255);
					byte alpha = paletteAlpha != null && i < paletteAlpha.Length ? paletteAlpha[i] : (byte)255;
					return new Color32(palette[i * 3], palette[i * 3 + 1], palette[i * 3 + 2], alpha);
				}
				case 4: { byte g = (byte)Sample(row, x * 2, bitDepth); return new Color32(g, g, g, (byte)Sample(row, x * 2 + 1, bitDepth)); }
				default: return new Color32((byte)Sample(row, x * 4, bitDepth), (byte)Sample(row, x * 4 + 1, bitDepth), (byte)Sample(row, x * 4 + 2, bitDepth), (byte)Sample(row, x * 4 + 3, bitDepth));
			}
		}

		// Writes an 8-bit RGBA PNG.
		internal static byte[] Encode(int width, int height, Color32[] pixels) {
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--) {
				raw.WriteByte(0);
				for (int x = 0; x < width; x++) {
					Color32 c = pixels[y * width + x];
					raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
				}
			}
			var compressed = new MemoryStream();
			using (var z = new ZLibStream(compressed, CompressionLevel.Optimal, true)) {
				raw.Position = 0;
				raw.CopyTo(z);
			}
			var output = new MemoryStream();
			output.Write(Signature, 0, 8);
			var header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			WriteChunk(output, "IHDR", header);
			WriteChunk(output, "IDAT", compressed.ToArray());
			WriteChunk(output, "IEND", new byte[0]);
			return output.ToArray();
		}

		static void WriteInt(byte[] d, int o, int v) {
			d[o] = (byte)(v >> 24); d[o + 1] = (byte)(v >> 16); d[o + 2] = (byte)(v >> 8); d[o + 3] = (byte)v;
		}

		static void WriteChunk(Stream s, string type, byte[] body) {
			var len = new byte[4];
			WriteInt(len, 0, body.Length);
			s.Write(len, 0, 4);
			byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
			s.Write(typeBytes, 0, 4);
			s.Write(body, 0, body.Length);
			uint crc = Crc(typeBytes, 0xFFFFFFFFu);
			crc = Crc(body, crc) ^ 0xFFFFFFFFu;
			var c = new byte[4];
			WriteInt(c, 0, (int)crc);
			s.Write(c, 0, 4);
		}

		static uint[] s_CrcTable;
		static uint Crc(byte[] data, uint crc) {
			if (s_CrcTable == null) {
				var table = new uint[256];
				for (uint n = 0; n < 256; n++) {
					uint c = n;
					for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
				s_CrcTable = table;
			}
			foreach (byte b in data) crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return crc;
		}
	}
}
