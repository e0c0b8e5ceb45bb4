// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.Runtime;

namespace Android.Graphics
{
	/// <summary>An ARGB colour.</summary>
	public struct Color : IEquatable<Color>
	{
		public Color(int argb) { ToArgb = argb; }
		public Color(byte r, byte g, byte b) : this(r, g, b, (byte)255) { }
		public Color(byte r, byte g, byte b, byte a) { ToArgb = (a << 24) | (r << 16) | (g << 8) | b; }
		public Color(int r, int g, int b) : this((byte)r, (byte)g, (byte)b, (byte)255) { }
		public Color(int r, int g, int b, int a) : this((byte)r, (byte)g, (byte)b, (byte)a) { }

		public int ToArgb { get; }
		public byte A => (byte)((ToArgb >> 24) & 0xFF);
		public byte R => (byte)((ToArgb >> 16) & 0xFF);
		public byte G => (byte)((ToArgb >> 8) & 0xFF);
		public byte B => (byte)(ToArgb & 0xFF);

		public static Color Transparent => new Color(0);
		public static Color White => new Color(unchecked((int)0xFFFFFFFF));
		public static Color Black => new Color(unchecked((int)0xFF000000));
		public static Color Blue => new Color(unchecked((int)0xFF0000FF));
		public static Color Red => new Color(unchecked((int)0xFFFF0000));
		public static Color Green => new Color(unchecked((int)0xFF00FF00));
		public static Color Gray => new Color(unchecked((int)0xFF888888));

		public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);
		public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);
		public static int GetAlphaComponent(int color) => (color >> 24) & 0xFF;
		public static int GetRedComponent(int color) => (color >> 16) & 0xFF;
		public static int GetGreenComponent(int color) => (color >> 8) & 0xFF;
		public static int GetBlueComponent(int color) => color & 0xFF;

		/// <summary>Parses #RRGGBB or #AARRGGBB.</summary>
		public static Color ParseColor(string colorString)
		{
			// Android needs the leading # and also accepts colour names such as "red". This takes
			// the hex digits with or without #, and a name fails inside Convert.ToUInt32 with a
			// FormatException.
			var hex = colorString.TrimStart('#');
			var value = Convert.ToUInt32(hex, 16);
			if (hex.Length == 6) value |= 0xFF000000;
			else if (hex.Length != 8) throw new ArgumentException("Unknown color " + colorString);
			return new Color(unchecked((int)value));
		}

		public static implicit operator int(Color color) => color.ToArgb;
		public bool Equals(Color other) => other.ToArgb == ToArgb;
		public override bool Equals(object obj) => obj is Color other && Equals(other);
		public override int GetHashCode() => ToArgb;
		public static bool operator ==(Color a, Color b) => a.ToArgb == b.ToArgb;
		public static bool operator !=(Color a, Color b) => a.ToArgb != b.ToArgb;
		public override string ToString() => $"#{unchecked((uint)ToArgb):X8}";
	}

	public struct Point
	{
		public Point(int x, int y) { X = x; Y = y; }
		public int X;
		public int Y;
	}

	public class PointF : Java.Lang.Object
	{
		public PointF() { }
		public PointF(float x, float y) { X = x; Y = y; }
		public float X { get; set; }
		public float Y { get; set; }
		public void Set(float x, float y) { X = x; Y = y; }
	}

	public class Rect : Java.Lang.Object
	{
		public Rect() { }
		public Rect(int left, int top, int right, int bottom) { Set(left, top, right, bottom); }
		public Rect(Rect r) { Set(r.Left, r.Top, r.Right, r.Bottom); }

		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }

		public int Width() => Right - Left;
		public int Height() => Bottom - Top;
		public int CenterX() => (Left + Right) / 2;
		public int CenterY() => (Top + Bottom) / 2;
		public bool IsEmpty => Left >= Right || Top >= Bottom;
		public void Set(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
		public bool Contains(int x, int y) => x >= Left && x < Right && y >= Top && y < Bottom;
		public void Offset(int dx, int dy) { Left += dx; Right += dx; Top += dy; Bottom += dy; }
		public override string ToString() => $"Rect({Left}, {Top} - {Right}, {Bottom})";
	}

	public class RectF : Java.Lang.Object
	{
		public RectF() { }
		public RectF(float left, float top, float right, float bottom) { Set(left, top, right, bottom); }
		public RectF(Rect r) { Set(r.Left, r.Top, r.Right, r.Bottom); }

		public float Left { get; set; }
		public float Top { get; set; }
		public float Right { get; set; }
		public float Bottom { get; set; }

		public float Width() => Right - Left;
		public float Height() => Bottom - Top;
		public float CenterX() => (Left + Right) / 2;
		public float CenterY() => (Top + Bottom) / 2;
		public void Set(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
		public bool Contains(float x, float y) => x >= Left && x < Right && y >= Top && y < Bottom;
	}

	public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

	public sealed class Typeface : Java.Lang.Object
	{
		private Typeface(string familyName, TypefaceStyle style) { FamilyName = familyName; Style = style; }

		public string FamilyName { get; }
		public TypefaceStyle Style { get; }
		public bool IsBold => (Style & TypefaceStyle.Bold) != 0;
		public bool IsItalic => (Style & TypefaceStyle.Italic) != 0;

		public static Typeface Default { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);
		public static Typeface DefaultBold { get; } = new Typeface("sans-serif", TypefaceStyle.Bold);

		public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface(familyName ?? "sans-serif", style);
		public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(family?.FamilyName ?? "sans-serif", style);
		public static Typeface DefaultFromStyle(TypefaceStyle style) => new Typeface("sans-serif", style);
	}

	public static class PorterDuff
	{
		public enum Mode { Clear, Src, Dst, SrcOver, DstOver, SrcIn, DstIn, SrcOut, DstOut, SrcAtop, DstAtop, Xor, Darken, Lighten, Multiply, Screen, Add, Overlay }
	}

	public class ColorFilter : Java.Lang.Object
	{
	}

	public class PorterDuffColorFilter : ColorFilter
	{
		public PorterDuffColorFilter(Color color, PorterDuff.Mode mode) { Color = color; Mode = mode; }
		public Color Color { get; }
		public PorterDuff.Mode Mode { get; }
	}

	public class PathEffect : Java.Lang.Object
	{
	}

	public class DashPathEffect : PathEffect
	{
		public DashPathEffect(float[] intervals, float phase) { Intervals = intervals; Phase = phase; }
		public float[] Intervals { get; }
		public float Phase { get; }
	}

	/// <summary>Rounds the corners of the path it is drawn with.</summary>
	public class CornerPathEffect : PathEffect
	{
		public CornerPathEffect(float radius) { Radius = radius; }
		public float Radius { get; }
	}

	public class Shader : Java.Lang.Object
	{
		public enum TileMode { Clamp, Repeat, Mirror }
	}

	public class LinearGradient : Shader
	{
		public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile)
		{
			X0 = x0; Y0 = y0; X1 = x1; Y1 = y1; Colors = colors; Positions = positions; Tile = tile;
		}
		public float X0 { get; }
		public float Y0 { get; }
		public float X1 { get; }
		public float Y1 { get; }
		public int[] Colors { get; }
		public float[] Positions { get; }
		public TileMode Tile { get; }
	}

	[Flags]
	public enum PaintFlags { AntiAlias = 1, FilterBitmap = 2, Dither = 4, UnderlineText = 8, StrikeThruText = 16 }

	/// <summary>Drawing settings; text is measured with a fixed advance of 0.55 em a character.</summary>
	public class Paint : Java.Lang.Object
	{
		public Paint() { }
		public Paint(PaintFlags flags) { Flags = flags; }
		public Paint(Paint paint)
		{
			Flags = paint.Flags; Color = paint.Color; TextSize = paint.TextSize; StrokeWidth = paint.StrokeWidth; StrokeMiter = paint.StrokeMiter;
			TextAlign = paint.TextAlign; Typeface = paint.Typeface; PaintStyle = paint.PaintStyle; ColorFilter = paint.ColorFilter;
			PathEffect = paint.PathEffect; StrokeCap = paint.StrokeCap; StrokeJoin = paint.StrokeJoin; Shader = paint.Shader; Alpha = paint.Alpha;
		}

		public enum Style { Fill, Stroke, FillAndStroke }
		public enum Align { Left, Center, Right }
		public enum Cap { Butt, Round, Square }
		public enum Join { Miter, Round, Bevel }

		public PaintFlags Flags { get; set; }
		public Color Color { get; set; } = Color.Black;
		public int Alpha { get => Color.A; set => Color = new Color(Color.R, Color.G, Color.B, (byte)value); }
		public float TextSize { get; set; } = 12;
		public float StrokeWidth { get; set; }
		public float StrokeMiter { get; set; } = 4;
		public Align TextAlign { get; set; }
		public Typeface Typeface { get; private set; } = Typeface.Default;
		public Style PaintStyle { get; private set; }
		public ColorFilter ColorFilter { get; private set; }
		public PathEffect PathEffect { get; private set; }
		public Cap StrokeCap { get; private set; }
		public Join StrokeJoin { get; private set; }
		public Shader Shader { get; private set; }

		public bool AntiAlias
		{
			get => (Flags & PaintFlags.AntiAlias) != 0;
			set => Flags = value ? Flags | PaintFlags.AntiAlias : Flags & ~PaintFlags.AntiAlias;
		}

		public bool Dither
		{
			get => (Flags & PaintFlags.Dither) != 0;
			set => Flags = value ? Flags | PaintFlags.Dither : Flags & ~PaintFlags.Dither;
		}

		public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;
		public void SetStyle(Style style) => PaintStyle = style;
		public ColorFilter SetColorFilter(ColorFilter filter) => ColorFilter = filter;
		public PathEffect SetPathEffect(PathEffect effect) => PathEffect = effect;
		public void SetStrokeCap(Cap cap) => StrokeCap = cap;
		public void SetStrokeJoin(Join join) => StrokeJoin = join;
		public Shader SetShader(Shader shader) => Shader = shader;
		public void SetARGB(int a, int r, int g, int b) => Color = new Color(r, g, b, a);

		public float MeasureText(string text) => (text?.Length ?? 0) * TextSize * 0.55f;
		public float MeasureText(string text, int start, int end) => (end - start) * TextSize * 0.55f;

		public void GetTextBounds(string text, int start, int end, Rect bounds)
		{
			// The bounds come from fixed ratios, not glyph shapes. For TextSize 20 and 4
			// characters they are Rect(0, -15 - 44, 5), while Android measures the actual glyphs.
			bounds.Set(0, (int)-Math.Ceiling(TextSize * 0.75f), (int)Math.Ceiling(MeasureText(text, start, end)), (int)Math.Ceiling(TextSize * 0.25f));
		}

		public float Ascent() => -TextSize * 0.75f;
		public float Descent() => TextSize * 0.25f;
	}

	/// <summary>A path: the list of its commands.</summary>
	public class Path : Java.Lang.Object
	{
		public enum Direction { Cw, Ccw }
		public enum FillType { Winding, EvenOdd }

		public List<string> Commands { get; } = new List<string>();

		public bool IsEmpty => Commands.Count == 0;
		public void Reset() => Commands.Clear();
		public void MoveTo(float x, float y) => Commands.Add($"M {x} {y}");
		public void LineTo(float x, float y) => Commands.Add($"L {x} {y}");
		public void QuadTo(float x1, float y1, float x2, float y2) => Commands.Add($"Q {x1} {y1} {x2} {y2}");
		public void CubicTo(float x1, float y1, float x2, float y2, float x3, float y3) => Commands.Add($"C {x1} {y1} {x2} {y2} {x3} {y3}");
		public void ArcTo(RectF oval, float startAngle, float sweepAngle) => Commands.Add($"A {oval.Left} {oval.Top} {oval.Right} {oval.Bottom} {startAngle} {sweepAngle}");
		public void ArcTo(RectF oval, float startAngle, float sweepAngle, bool forceMoveTo) => Commands.Add($"A {oval.Left} {oval.Top} {oval.Right} {oval.Bottom} {startAngle} {sweepAngle} {forceMoveTo}");
		public void AddArc(RectF oval, float startAngle, float sweepAngle) => Commands.Add($"ARC {oval.Left} {oval.Top} {oval.Right} {oval.Bottom} {startAngle} {sweepAngle}");
		public void AddOval(RectF oval, Direction dir) => Commands.Add($"OVAL {oval.Left} {oval.Top} {oval.Right} {oval.Bottom} {dir}");
		public void AddRect(RectF rect, Direction dir) => Commands.Add($"RECT {rect.Left} {rect.Top} {rect.Right} {rect.Bottom} {dir}");
		public void AddRoundRect(RectF rect, float rx, float ry, Direction dir) => Commands.Add($"RRECT {rect.Left} {rect.Top} {rect.Right} {rect.Bottom} {rx} {ry} {dir}");
		public void Close() => Commands.Add("Z");
	}

	public sealed class Bitmap : Java.Lang.Object
	{
		private Bitmap(int width, int height, Config config)
		{
			Width = width;
			Height = height;
			BitmapConfig = config;
			Pixels = new int[Math.Max(0, width) * Math.Max(0, height)];
		}

		public sealed class Config : Java.Lang.Object
		{
			private Config(string name) { Name = name; }
			public string Name { get; }
			public static Config Argb8888 { get; } = new Config("ARGB_8888");
			public static Config Rgb565 { get; } = new Config("RGB_565");
			public override string ToString() => Name;
		}

		public sealed class CompressFormat : Java.Lang.Object
		{
			private CompressFormat(string name) { Name = name; }
			public string Name { get; }
			public static CompressFormat Jpeg { get; } = new CompressFormat("JPEG");
			public static CompressFormat Png { get; } = new CompressFormat("PNG");
			public override string ToString() => Name;
		}

		public int Width { get; }
		public int Height { get; }
		public Config BitmapConfig { get; }
		public int[] Pixels { get; }
		public bool IsRecycled { get; private set; }

		/// <summary>The encoded bytes this bitmap came from, if it was decoded.</summary>
		internal byte[] Encoded { get; set; }

		/// <summary>
		/// Zero or negative sizes give an empty pixel array here, while Android's CreateBitmap
		/// throws IllegalArgumentException for them.
		/// </summary>
		public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height, config);

		/// <summary>
		/// Samples the nearest pixel and ignores the filter flag, where Android filters bilinearly
		/// when it is true. For 4×4 scaled to 2×2, target (1,1) reads source (2,2). The result has
		/// no Encoded bytes, so its Compress writes the raw dump.
		/// </summary>
		public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
		{
			var result = new Bitmap(dstWidth, dstHeight, src.BitmapConfig);
			for (var y = 0; y < dstHeight; y++)
				for (var x = 0; x < dstWidth; x++)
					result.Pixels[y * dstWidth + x] = src.GetPixel(x * src.Width / Math.Max(1, dstWidth), y * src.Height / Math.Max(1, dstHeight));
			return result;
		}

		/// <summary>
		/// Reads the pixel array with no bounds or recycled check, while Android throws for both. A
		/// decoded bitmap's pixels are all zero, because decoding only reads the header.
		/// </summary>
		public int GetPixel(int x, int y) => Pixels.Length == 0 ? 0 : Pixels[y * Width + x];
		public void SetPixel(int x, int y, int color) => Pixels[y * Width + x] = color;

		/// <summary>Copies RGBA bytes into the pixels.</summary>
		public void CopyPixelsFromBuffer(Java.Nio.Buffer src)
		{
			// Android copies the raw bytes in the bitmap's own layout and throws if the buffer is
			// too short. Here RGBA bytes are repacked as ARGB ints, and copying stops silently at
			// the buffer's end.
			var bytes = ((Java.Nio.ByteBuffer)src).Array;
			for (var i = 0; i < Pixels.Length && i * 4 + 3 < bytes.Length; i++)
				Pixels[i] = (bytes[i * 4 + 3] << 24) | (bytes[i * 4] << 16) | (bytes[i * 4 + 1] << 8) | bytes[i * 4 + 2];
		}

		/// <summary>Writes the encoded bytes if decoded from bytes, else the raw ARGB pixels preceded by width and height.</summary>
		public bool Compress(CompressFormat format, int quality, Stream stream)
		{
			// Format and quality are ignored, and no PNG or JPEG is encoded, unlike Android.
			if (Encoded != null)
			{
				stream.Write(Encoded, 0, Encoded.Length);
				return true;
			}
			using var writer = new BinaryWriter(stream, System.Text.Encoding.UTF8, true);
			writer.Write(Width);
			writer.Write(Height);
			foreach (var p in Pixels) writer.Write(p);
			return true;
		}

		/// <summary>
		/// Only sets the flag, so the pixels stay readable, while Android frees them and later
		/// pixel access throws.
		/// </summary>
		public void Recycle() => IsRecycled = true;
	}

	public static class BitmapFactory
	{
		public class Options : Java.Lang.Object
		{
			public bool InJustDecodeBounds { get; set; }
			public int InSampleSize { get; set; } = 1;
			public int OutWidth { get; set; }
			public int OutHeight { get; set; }
			public string OutMimeType { get; set; }
			public Bitmap.Config InPreferredConfig { get; set; }
			public bool InPurgeable { get; set; }
			public bool InInputShareable { get; set; }
		}

		/// <summary>Reads the size of a PNG, GIF or JPEG; returns null for bytes that are not one of these.</summary>
		public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts = null)
		{
			if (!TryReadSize(data, offset, length, out var width, out var height, out var mime)) return null;
			if (opts != null)
			{
				opts.OutWidth = width;
				opts.OutHeight = height;
				opts.OutMimeType = mime;
				if (opts.InJustDecodeBounds) return null;
			}
			// Pixels are never decoded; only the size is read from the header. Android rounds
			// InSampleSize down to a power of two, but here it divides as given, so 3 turns
			// 300×300 into 100×100.
			var sample = Math.Max(1, opts?.InSampleSize ?? 1);
			var bitmap = Bitmap.CreateBitmap(width / sample, height / sample, Bitmap.Config.Argb8888);
			bitmap.Encoded = new byte[length];
			Array.Copy(data, offset, bitmap.Encoded, 0, length);
			return bitmap;
		}

		public static Task<Bitmap> DecodeByteArrayAsync(byte[] data, int offset, int length, Options opts = null)
			=> Task.Run(() => DecodeByteArray(data, offset, length, opts));

		private static bool TryReadSize(byte[] d, int o, int n, out int width, out int height, out string mime)
		{
			width = height = 0;
			mime = null;
			if (n >= 24 && d[o] == 0x89 && d[o + 1] == 'P' && d[o + 2] == 'N' && d[o + 3] == 'G')
			{
				width = (d[o + 16] << 24) | (d[o + 17] << 16) | (d[o + 18] << 8) | d[o + 19];
				height = (d[o + 20] << 24) | (d[o + 21] << 16) | (d[o + 22] << 8) | d[o + 23];
				mime = "image/png";
				return true;
			}
			if (n >= 10 && d[o] == 'G' && d[o + 1] == 'I' && d[o + 2] == 'F')
			{
				width = d[o + 6] | (d[o + 7] << 8);
				height = d[o + 8] | (d[o + 9] << 8);
				mime = "image/gif";
				return true;
			}
			if (n >= 4 && d[o] == 0xFF && d[o + 1] == 0xD8)
			{
				var i = o + 2;
				while (i + 9 < o + n)
				{
					if (d[i] != 0xFF) { i++; continue; }
					var marker = d[i + 1];
					var size = (d[i + 2] << 8) | d[i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						height = (d[i + 5] << 8) | d[i + 6];
						width = (d[i + 7] << 8) | d[i + 8];
						mime = "image/jpeg";
						return true;
					}
					i += 2 + size;
				}
			}
			return false;
		}
	}

	/// <summary>A canvas that records what is drawn on it, in order (the host can inspect or render the list).</summary>
	public class Canvas : Java.Lang.Object
	{
		private readonly Stack<(float dx, float dy, Rect clip)> _saved = new Stack<(float, float, Rect)>();

		public Canvas() { }
		/// <summary>
		/// Nothing is drawn into the bitmap's pixels. Every Draw call only appends a text record to
		/// Operations.
		/// </summary>
		public Canvas(Bitmap bitmap) { Bitmap = bitmap; Width = bitmap.Width; Height = bitmap.Height; }

		public Bitmap Bitmap { get; }
		public int Width { get; set; }
		public int Height { get; set; }
		public float TranslateX { get; private set; }
		public float TranslateY { get; private set; }
		public Rect Clip { get; private set; }
		public List<string> Operations { get; } = new List<string>();

		public int Save()
		{
			_saved.Push((TranslateX, TranslateY, Clip));
			return _saved.Count;
		}

		public void Restore()
		{
			// Extra Restore calls are ignored here, while Android can throw on a restore without a
			// matching save.
			if (_saved.Count == 0) return;
			(TranslateX, TranslateY, Clip) = _saved.Pop();
		}

		public void Translate(float dx, float dy) { TranslateX += dx; TranslateY += dy; }
		/// <summary>
		/// The new clip replaces the old one, instead of intersecting with it as Android does.
		/// </summary>
		public bool ClipRect(Rect rect) { Clip = rect; return !rect.IsEmpty; }
		public bool ClipRect(RectF rect) { Clip = new Rect((int)rect.Left, (int)rect.Top, (int)rect.Right, (int)rect.Bottom); return rect.Width() > 0 && rect.Height() > 0; }
		public bool ClipRect(float left, float top, float right, float bottom) => ClipRect(new RectF(left, top, right, bottom));

		public void DrawColor(Color color) => Record($"color {color}");
		public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) => Record($"line {startX} {startY} {stopX} {stopY} {paint.Color}");
		public void DrawRect(RectF rect, Paint paint) => Record($"rect {rect.Left} {rect.Top} {rect.Right} {rect.Bottom} {paint.Color}");
		public void DrawRect(Rect rect, Paint paint) => Record($"rect {rect.Left} {rect.Top} {rect.Right} {rect.Bottom} {paint.Color}");
		public void DrawRect(float left, float top, float right, float bottom, Paint paint) => Record($"rect {left} {top} {right} {bottom} {paint.Color}");
		public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint) => Record($"roundrect {rect.Left} {rect.Top} {rect.Right} {rect.Bottom} {rx} {ry} {paint.Color}");
		public void DrawRoundRect(float left, float top, float right, float bottom, float rx, float ry, Paint paint) => Record($"roundrect {left} {top} {right} {bottom} {rx} {ry} {paint.Color}");
		public void DrawCircle(float cx, float cy, float radius, Paint paint) => Record($"circle {cx} {cy} {radius} {paint.Color}");
		public void DrawPath(Path path, Paint paint) => Record($"path [{string.Join("; ", path.Commands)}] {paint.Color}");
		public void DrawText(string text, float x, float y, Paint paint) => Record($"text \"{text}\" {x} {y} {paint.TextSize} {paint.Color}");
		public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) => Record($"bitmap {bitmap.Width}x{bitmap.Height} {left} {top}");
		public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint) => Record($"bitmap {bitmap.Width}x{bitmap.Height} {dst.Left} {dst.Top} {dst.Right} {dst.Bottom}");
		public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint) => Record($"bitmap {bitmap.Width}x{bitmap.Height} {dst.Left} {dst.Top} {dst.Right} {dst.Bottom}");

		/// <summary>
		/// Coordinates stay as passed, and the current translation is appended as a suffix rather
		/// than applied. After Translate(5, 10), a rect records "... @(5,10)".
		/// </summary>
		private void Record(string operation) => Operations.Add(TranslateX == 0 && TranslateY == 0 ? operation : $"{operation} @({TranslateX},{TranslateY})");
	}
}
