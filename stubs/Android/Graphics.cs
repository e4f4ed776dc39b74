// Stand-in for Android.Graphics, Android.Graphics.Drawables and Android.Media's ExifInterface,
// over SkiaSharp.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(uint argb) { Argb = argb; }
        public uint Argb { get; }
        public static Color Transparent => new Color(0);
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(SKBitmap skia) { Skia = skia; }

        internal SKBitmap Skia { get; }
        public int Width => Skia.Width;
        public int Height => Skia.Height;

        public enum Config { Argb8888 }

        public enum CompressFormat { Jpeg, Png }

        /// <summary>Frees nothing: a view may still show the bitmap.</summary>
        public override void Dispose() { }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var image = SKImage.FromBitmap(Skia))
            using (var data = image.Encode(format == CompressFormat.Jpeg ? SKEncodedImageFormat.Jpeg : SKEncodedImageFormat.Png, quality))
            {
                data.SaveTo(stream);
            }
            return true;
        }

        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(new SKBitmap(width, height));

        /// <summary>The region of the source transformed by the matrix, in a bitmap its bounds' size.</summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var matrix = m?.Skia ?? SKMatrix.Identity;
            var bounds = matrix.MapRect(SKRect.Create(width, height));
            var result = new SKBitmap((int)Math.Round(bounds.Width), (int)Math.Round(bounds.Height));
            using (var canvas = new SKCanvas(result))
            {
                canvas.Translate(-bounds.Left, -bounds.Top);
                canvas.Concat(in matrix);
                canvas.DrawBitmap(source.Skia, SKRect.Create(x, y, width, height), SKRect.Create(width, height));
            }
            return new Bitmap(result);
        }
    }

    public static class BitmapFactory
    {
        public class Options
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            if (!File.Exists(pathName)) return null;
            using (var stream = File.OpenRead(pathName)) return Decode(stream, opts);
        }

        public static Bitmap DecodeStream(Stream stream) => Decode(stream, null);

        /// <summary>Like Android: the sample size is taken down to a power of two, and the out sizes are the decoded ones.</summary>
        static Bitmap Decode(Stream stream, Options opts)
        {
            var data = new MemoryStream();
            stream.CopyTo(data);
            data.Position = 0;
            using (var codec = SKCodec.Create(data))
            {
                if (codec == null) return null;
                int sample = 1;
                while (opts != null && sample * 2 <= opts.InSampleSize) sample *= 2;
                int width = Math.Max(1, codec.Info.Width / sample), height = Math.Max(1, codec.Info.Height / sample);
                if (opts != null)
                {
                    opts.OutWidth = width;
                    opts.OutHeight = height;
                    if (opts.InJustDecodeBounds) return null;
                }
                var bitmap = SKBitmap.Decode(codec);
                return new Bitmap(sample == 1 ? bitmap : bitmap.Resize(new SKImageInfo(width, height), new SKSamplingOptions(SKFilterMode.Linear)));
            }
        }
    }

    public class Matrix : Java.Lang.Object
    {
        internal SKMatrix Skia = SKMatrix.Identity;

        public void SetRotate(float degrees) => Skia = SKMatrix.CreateRotationDegrees(degrees);
        public bool PostRotate(float degrees) { Skia = Skia.PostConcat(SKMatrix.CreateRotationDegrees(degrees)); return true; }
        public bool PreScale(float sx, float sy) { Skia = Skia.PreConcat(SKMatrix.CreateScale(sx, sy)); return true; }
    }

    public class Canvas : Java.Lang.Object
    {
        internal readonly SKCanvas Skia;

        public Canvas(Bitmap bitmap)
        {
            Skia = new SKCanvas(bitmap.Skia);
            Width = bitmap.Width;
            Height = bitmap.Height;
        }

        public int Width { get; }
        public int Height { get; }

        public override void Dispose() => Skia.Dispose();
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        protected SkiaSharp.SKRect Bounds;

        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;

        public void SetBounds(int left, int top, int right, int bottom) => Bounds = new SkiaSharp.SKRect(left, top, right, bottom);

        public abstract void Draw(Canvas canvas);
    }

    public class ColorDrawable : Drawable
    {
        readonly Color _color;

        public ColorDrawable(Color color) { _color = color; }

        public override void Draw(Canvas canvas)
        {
            using (var paint = new SkiaSharp.SKPaint { Color = new SkiaSharp.SKColor(_color.Argb) }) canvas.Skia.DrawRect(Bounds, paint);
        }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }

        public Bitmap Bitmap { get; }
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;

        public override void Draw(Canvas canvas)
        {
            if (Bitmap != null) canvas.Skia.DrawBitmap(Bitmap.Skia, Bounds);
        }
    }
}

namespace Android.Media
{
    public enum Orientation { Rotate180 = 3, Rotate90 = 6, Rotate270 = 8 }

    public class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        readonly string _path;

        public ExifInterface(string filename) { _path = filename; }

        /// <summary>The orientation tag as the file's EXIF holds it (SkiaSharp's encoded origin has the same numbers).</summary>
        public int GetAttributeInt(string tag, int defaultValue)
        {
            if (tag != TagOrientation) return defaultValue;
            using (var codec = SKCodec.Create(_path)) return codec == null ? defaultValue : (int)codec.EncodedOrigin;
        }
    }
}
