// Stand-in for Unity's ScreenCapture. Nothing is rendered here, so the screenshot is a blank (white)
// PNG of the screen's size, written under persistentDataPath at the end of the frame, as Unity does on
// a phone.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        private static readonly List<string> due = new List<string>();

        public static void CaptureScreenshot(string filename)
        {
            lock (due) due.Add(filename);
        }

        /// <summary>A new start of the program: a shot the old one asked for is never written.</summary>
        internal static void Reset()
        {
            lock (due) due.Clear();
        }

        /// <summary>The end of a frame: the screenshots asked for until now are written.</summary>
        internal static void EndOfFrame()
        {
            string[] names;
            lock (due)
            {
                names = due.ToArray();
                due.Clear();
            }
            foreach (string filename in names) Write(filename);
        }

        private static void Write(string filename)
        {
            int w = Screen.width, h = Screen.height;
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + w * 3];
                for (int i = 1; i < row.Length; i++) row[i] = 255;
                for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            MemoryStream header = new MemoryStream();
            BigEndian(header, (uint)w);
            BigEndian(header, (uint)h);
            header.Write(new byte[] { 8, 2, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), png.ToArray());
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            BigEndian(s, (uint)data.Length);
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            s.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(s, crc ^ 0xFFFFFFFF);
        }

        private static void BigEndian(Stream s, uint v)
        {
            s.Write(new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v });
        }
    }
}
