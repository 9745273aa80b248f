// Stand-in for the Android host (Xamarin.Android API), no pixels: a bitmap is its size and drawable name.
using System;
using System.Buffers.Binary;
using System.IO;
using Android.Content.Res;

namespace Android.Graphics
{
    public sealed class Bitmap
    {
        internal Bitmap(int width, int height, string name)
        {
            Width = width;
            Height = height;
            Name = name;
        }

        public int Width { get; }
        public int Height { get; }
        internal string Name { get; }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            return new Bitmap(width, height, null);
        }

        public sealed class Config
        {
            private Config()
            {
            }

            public static Config Argb8888 { get; } = new Config();
        }
    }

    public static class BitmapFactory
    {
        // Reads the size from the PNG header (IHDR); like Android, gives null for a file that is not a PNG.
        public static Bitmap DecodeResource(Resources res, int id)
        {
            var path = res.GetFilePath(id);
            var head = new byte[24];
            using (var file = File.OpenRead(path))
            {
                if (file.Read(head, 0, 24) < 24 || head[12] != 'I' || head[13] != 'H' || head[14] != 'D' || head[15] != 'R')
                {
                    return null;
                }
            }
            return new Bitmap(BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(20)), System.IO.Path.GetFileNameWithoutExtension(path));
        }
    }
}
