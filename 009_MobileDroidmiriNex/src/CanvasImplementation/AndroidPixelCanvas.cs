/*
 * Implements IPixelCanvas on an Android Canvas: each draw call fetches a shared Paint from
 * PaintCache by PaintKey and issues the matching Canvas call. Point arrays, arc lists and mixed
 * segment lists are first built into an Android Path. The text measuring methods pass along the
 * two dictionaries the caller supplies. Height and Width are read once at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Core.Tools.Chart;
using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Geometry;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Services.Cache;
using PointF = Core.Tools.Chart.PointF;

namespace Mobile.Droid.miriNex.CanvasImplementation
{
	/// <summary>
	/// Holds only references and two floats, so copies of the struct share one Canvas and the same
	/// caches.
	/// </summary>
	public readonly struct AndroidPixelCanvas : IPixelCanvas
	{
		private readonly Canvas _canvas;
		private readonly Context _context;
		/// <summary>
		/// Used only by GetMaxTextBounds, while _textBoundsCache serves GetBubbleTextBounds, so the
		/// two kinds of measurement never share entries.
		/// </summary>
		private readonly Dictionary<StringPaintKeyKey, Rect> _maxTextBoundsCache;
		private readonly Dictionary<StringPaintKeyKey, Rect> _textBoundsCache;

		public AndroidPixelCanvas(Canvas canvas, Context context, Dictionary<StringPaintKeyKey,Rect> maxTextBoundsCache, Dictionary<StringPaintKeyKey,Rect> textBoundsCache)
		{
			_canvas = canvas;
			_maxTextBoundsCache = maxTextBoundsCache;
			_textBoundsCache = textBoundsCache;
			_context = context;
			// Canvas size is captured here; later size changes are not seen by Height, Width or
			// GetBounds.
			Height = _canvas.Height;
			Width = _canvas.Width;
		}

		public float Height { get; }
		public float Width { get; }

		/// <summary>
		/// The canvas state is saved now and restored when the result is disposed, so clip or
		/// transform changes made inside a using block are undone. The struct is boxed when
		/// returned as IDisposable.
		/// </summary>
		public IDisposable DrawBatch()
		{
			return new BatchDisposable(_canvas);
		}

		public void DrawLine(float x0, float y0, float x1, float y1, in PaintKey paintKey)
		{
			var paint = PaintCache.Instance.GetImmutablePaint(in paintKey);
			_canvas.DrawLine(x0, y0, x1, y1, paint);
		}

		public void DrawGradient(PointF[] points, Argb gradientStartArgb, Argb gradientStopArgb)
		{
			_canvas.DrawGradient(points, gradientStartArgb.ToAndroidColor(), gradientStopArgb.ToAndroidColor(), 255);
		}

		/// <summary>
		/// The array converts to ReadOnlySpan, so this calls the private three-argument overload
		/// with closed set to false.
		/// </summary>
		public void DrawPath(PointF[] points, in PaintKey paintKey)
		{
			DrawPath(points, in paintKey, false);
		}

		public void DrawClosedPath(PointF[] points, in PaintKey paintKey)
		{
			DrawPath(points, in paintKey, true);
		}

		public void DrawComplexPath(IReadOnlyCollection<ISegment<PixelCoordinates>> segments, in PaintKey paintKey)
		{
			// Returning here also keeps First from being called on an empty collection, which
			// would throw.
			if (segments.Count == 0)
			{
				return;
			}

			using var androidPath = new Path();
			// Only the first segment moves the pen; each later segment continues from the current
			// point.
			androidPath.MoveTo(segments.First().StartPoint);

			foreach (var geometrySegment in segments)
			{
				switch (geometrySegment)
				{
					case ArcSegment arcSegment:
						var arcSegmentCenterX = arcSegment.BaseEllipse.Center.X.ToFloat();
						var arcSegmentCenterY = arcSegment.BaseEllipse.Center.Y.ToFloat();

						var arcSegmentRadiusX = arcSegment.BaseEllipse.RadiusX.ToFloat();
						var arcSegmentRadiusY = arcSegment.BaseEllipse.RadiusY.ToFloat();

						// The sweep comes from the two converted angles, and both values are
						// turned from radians into degrees for ArcTo.
						var arcSegmentStartAngleRadians = EllipseMath.CalculateEllipseParameterizedAngle(arcSegment.BaseEllipse, arcSegment.StartAngle);
						var arcSegmentEndAngleRadians = EllipseMath.CalculateEllipseParameterizedAngle(arcSegment.BaseEllipse, arcSegment.EndAngle);

						var arcSegmentSweepAngle = EllipseMath.CalculateArcSweepAngle(arcSegmentStartAngleRadians, arcSegmentEndAngleRadians);

						var androidArcSegmentRect = new RectF(arcSegmentCenterX - arcSegmentRadiusX, arcSegmentCenterY - arcSegmentRadiusY, arcSegmentCenterX + arcSegmentRadiusX,
							arcSegmentCenterY + arcSegmentRadiusY);
						// A sweep within 0.0001 radians of 2π (for example, 6.28315) is drawn as a
						// closed oval. ArcTo takes its sweep modulo 360, so a full turn would add
						// nothing. The continue skips the ArcTo below.
						if (Math.Abs(arcSegmentSweepAngle - 2 * Math.PI) < 0.0001)
						{
							androidPath.AddOval(androidArcSegmentRect, Android.Graphics.Path.Direction.Cw);
							continue;
						}
						androidPath.ArcTo(androidArcSegmentRect, arcSegmentStartAngleRadians.RadiansToDegrees().ToFloat(), arcSegmentSweepAngle.RadiansToDegrees().ToFloat());
						break;

					// Each path point adds a straight line. Segment types matching neither case
					// are skipped.
					case PathSegment pathSegment:
						foreach (var pathPoints in pathSegment.PathPoints)
						{
							androidPath.LineTo(pathPoints);
						}
						break;
				}
			}

			DrawPathOnCanvas(androidPath, in paintKey);
		}

		public void DrawMultiPath(IReadOnlyCollection<PointF[]> pointsCollection, in PaintKey paintKey)
		{
			if (pointsCollection.Count == 0)
			{
				return;
			}

			using var androidPath = new Path();
			// Each array starts its own contour with MoveTo, so arrays are not joined, and one
			// DrawPath draws them all with the same paint.
			foreach (var points in pointsCollection)
			{
				DrawPointsOnPath(points, androidPath);
			}

			DrawPathOnCanvas(androidPath, in paintKey);
		}

		public void DrawRect(in Bounds bounds, in PaintKey paintKey)
		{
			var left = bounds.Left.ToFloat();
			var top = bounds.Top.ToFloat();
			var right = bounds.Right.ToFloat();
			var bottom = bounds.Bottom.ToFloat();

			var paint = PaintCache.Instance.GetImmutablePaint(in paintKey);
			_canvas.DrawRect(left, top, right, bottom, paint);
		}

		public void DrawRoundRect(in Bounds bounds, float cornerRadius, in PaintKey paintKey)
		{
			var left = bounds.Left.ToFloat();
			var top = bounds.Top.ToFloat();
			var right = bounds.Right.ToFloat();
			var bottom = bounds.Bottom.ToFloat();
			var paint = PaintCache.Instance.GetImmutablePaint(in paintKey);
			_canvas.DrawRoundRect(left, top, right, bottom, cornerRadius, cornerRadius, paint);
		}

		public void DrawCircle(float x, float y, float radius, in PaintKey paintKey)
		{
			var paint = PaintCache.Instance.GetImmutablePaint(in paintKey);
			_canvas.DrawCircle(x, y, radius, paint);
		}

		/// <summary>
		/// AddArc begins a new contour for each arc, so consecutive arcs are not joined by lines.
		/// </summary>
		public void DrawArcs(IReadOnlyCollection<ArcSegment> segments, in PaintKey paintKey)
		{
			if (segments.Count == 0)
			{
				return;
			}

			using var androidPath = new Path();
			foreach (var geometrySegment in segments)
			{
				var arcSegmentCenterX = geometrySegment.BaseEllipse.Center.X.ToFloat();
				var arcSegmentCenterY = geometrySegment.BaseEllipse.Center.Y.ToFloat();

				var arcSegmentRadiusX = geometrySegment.BaseEllipse.RadiusX.ToFloat();
				var arcSegmentRadiusY = geometrySegment.BaseEllipse.RadiusY.ToFloat();

				var arcSegmentStartAngleRadians = EllipseMath.CalculateEllipseParameterizedAngle(geometrySegment.BaseEllipse, geometrySegment.StartAngle);
				var arcSegmentEndAngleRadians = EllipseMath.CalculateEllipseParameterizedAngle(geometrySegment.BaseEllipse, geometrySegment.EndAngle);

				var arcSegmentSweepAngle = EllipseMath.CalculateArcSweepAngle(arcSegmentStartAngleRadians, arcSegmentEndAngleRadians);

				var androidArcSegmentRect = new RectF(arcSegmentCenterX - arcSegmentRadiusX, arcSegmentCenterY - arcSegmentRadiusY, arcSegmentCenterX + arcSegmentRadiusX,
					arcSegmentCenterY + arcSegmentRadiusY);
				androidPath.AddArc(androidArcSegmentRect, arcSegmentStartAngleRadians.RadiansToDegrees().ToFloat(), arcSegmentSweepAngle.RadiansToDegrees().ToFloat());
			}

			DrawPathOnCanvas(androidPath, in paintKey);
		}

		public void DrawText(string text, float x, float y, in PaintKey paintKey)
		{
			var paint = PaintCache.Instance.GetImmutablePaint(in paintKey);
			_canvas.DrawText(text, x, y, paint);
		}

		public void DrawTextMultiline(string text, Bounds bounds, in PaintKey paintKey)
		{
			MultilineTextOnCanvasRenderer.Draw(_canvas, text, bounds, in paintKey);
		}

		public Bounds GetBounds()
		{
			// Bounds reach past each canvas edge by 21 converted with ToPixelsFloat. If that gives
			// 42 pixels, a 1000 by 600 canvas yields -42,-42 to 1042,642.
			var extension = 21.ToPixelsFloat();
			return Bounds.CreateByRectCoordinates(-extension, -extension, Width + extension, Height + extension);
		}

		public Bounds GetMaxTextBounds(string text, in PaintKey paintKey)
		{
			// The Rect's left, top, width and height become the Bounds, using the max-bounds
			// cache.
			Rect textBounds = paintKey.GetMaxTextBounds(text, _maxTextBoundsCache);
			return Bounds.CreateByCoordinateAndSize(textBounds.Left, textBounds.Top, textBounds.Width(), textBounds.Height());
		}

		public Bounds GetBubbleTextBounds(string text, in PaintKey paintKey)
		{
			Rect spanBounds = paintKey.GetTextBounds(text, _textBoundsCache);
			return Bounds.CreateByCoordinateAndSize(spanBounds.Left, spanBounds.Top, spanBounds.Width(), spanBounds.Height());
		}

		/// <summary>
		/// Builds a half ring from two half-disc contours. AddArc starts a new contour each time,
		/// and the inner arc runs backward with a -180 sweep, so under the default winding fill the
		/// inner half cancels and only the band between the radii is filled. With positive true the
		/// outer arc sweeps clockwise from 0 through 90 degrees, which is the lower half on a
		/// y-down canvas.
		/// </summary>
		public void FillBetweenArcs(float x, float y, float innerRadius, float radius, bool positive, in PaintKey paintKey)
		{
			using var path = new Path();
			path.AddArc(new RectF(x - radius, y - radius, x + radius, y + radius), positive ? 0 : 180, 180);
			path.AddArc(new RectF(x - innerRadius, y - innerRadius, x + innerRadius, y + innerRadius), positive ? 180 : 0, -180);
			path.Close();

			var paint = PaintCache.Instance.GetImmutablePaint(in paintKey);
			_canvas.DrawPath(path, paint);
		}

		/// <summary>
		/// PaintCache is not used here. A new Paint with a SrcAtop color filter draws the key's
		/// color over the bitmap's pixels and keeps the bitmap's own alpha, so only the key's Argb
		/// matters.
		/// </summary>
		public void DrawImage(ShapeInterIcons image, float x, float y, in PaintKey paintKey)
		{
			var bitmap = ShapeInterIconsToImageConverter.ToBitmap(_context, image);

			var paint = new Paint();
			var color = new Color(paintKey.Argb.R, paintKey.Argb.G, paintKey.Argb.B, paintKey.Argb.A);
			paint.SetColorFilter(new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop));

			_canvas.DrawBitmap(bitmap, x, y, paint);
		}

		/// <summary>
		/// Size comes from the converter's bitmap for the icon, as in DrawImage.
		/// </summary>
		public float GetImageWidth(ShapeInterIcons image)
		{
			return ShapeInterIconsToImageConverter.ToBitmap(_context, image).Width;
		}

		public float GetImageHeight(ShapeInterIcons image)
		{
			return ShapeInterIconsToImageConverter.ToBitmap(_context, image).Height;
		}

		/// <summary>
		/// A single point yields only a MoveTo, which draws nothing.
		/// </summary>
		private static void DrawPointsOnPath(in ReadOnlySpan<PointF> points, Path path)
		{
			if (points.Length == 0)
			{
				return;
			}

			path.MoveTo(points[0].X, points[0].Y);

			for (var i = 1; i < points.Length; ++i)
			{
				path.LineTo(points[i].X, points[i].Y);
			}
		}

		/// <summary>
		/// Empty input returns before a Path is created. Close adds a line from the last point back
		/// to the first.
		/// </summary>
		private void DrawPath(in ReadOnlySpan<PointF> points, in PaintKey paintKey, bool closed)
		{
			if (points.Length == 0)
			{
				return;
			}

			using var path = new Path();
			DrawPointsOnPath(in points, path);
			if (closed)
			{
				path.Close();
			}

			DrawPathOnCanvas(path, in paintKey);
		}

		private void DrawPathOnCanvas(Path path, in PaintKey paintKey)
		{
			var paint = PaintCache.Instance.GetImmutablePaint(in paintKey);
			_canvas.DrawPath(path, paint);
		}

		/// <summary>
		/// Save runs in the constructor and Restore in Dispose. Nested batches must be disposed in
		/// reverse order so each Restore matches its Save.
		/// </summary>
		private readonly struct BatchDisposable : IDisposable
		{
			private readonly Canvas _canvas;

			public BatchDisposable(Canvas canvas)
			{
				_canvas = canvas;
				_canvas.Save();
			}

			public void Dispose()
			{
				_canvas.Restore();
			}
		}

		#region Redundance

		/// <summary>
		/// These explicit members only forward to the public methods. DrawImage passes paintKey
		/// without in, which C# allows for in parameters.
		/// </summary>
		void IPixelCanvas.DrawLine(float x0, float y0, float x1, float y1, in PaintKey paintKey)
		{
			DrawLine(x0, y0, x1, y1, in paintKey);
		}

		void IPixelCanvas.DrawPath(PointF[] points, in PaintKey paintKey)
		{
			DrawPath(points, in paintKey);
		}

		void IPixelCanvas.DrawClosedPath(PointF[] points, in PaintKey paintKey)
		{
			DrawClosedPath(points, in paintKey);
		}

		void IPixelCanvas.DrawComplexPath(IReadOnlyCollection<ISegment<PixelCoordinates>> segments, in PaintKey paintKey)
		{
			DrawComplexPath(segments, in paintKey);
		}

		void IPixelCanvas.DrawMultiPath(IReadOnlyCollection<PointF[]> pointsCollection, in PaintKey paintKey)
		{
			DrawMultiPath(pointsCollection, in paintKey);
		}

		void IPixelCanvas.DrawRect(in Bounds rectangleBounds, in PaintKey paintKey)
		{
			DrawRect(in rectangleBounds, in paintKey);
		}

		void IPixelCanvas.DrawRoundRect(in Bounds rectangleBounds, float cornerRadius, in PaintKey paintKey)
		{
			DrawRoundRect(in rectangleBounds, cornerRadius, in paintKey);
		}

		void IPixelCanvas.DrawCircle(float x, float y, float radius, in PaintKey paintKey)
		{
			DrawCircle(x, y, radius, in paintKey);
		}

		void IPixelCanvas.DrawArcs(IReadOnlyCollection<ArcSegment> segments, in PaintKey paintKey)
		{
			DrawArcs(segments, in paintKey);
		}

		void IPixelCanvas.DrawText(string text, float x, float y, in PaintKey paintKey)
		{
			DrawText(text, x, y, in paintKey);
		}

		void IPixelCanvas.DrawTextMultiline(string text, Bounds bound, in PaintKey paintKey)
		{
			DrawTextMultiline(text, bound, in paintKey);
		}

		Bounds IPixelCanvas.GetMaxTextBounds(string text, in PaintKey paintKey)
		{
			return GetMaxTextBounds(text, in paintKey);
		}

		Bounds IPixelCanvas.GetBubbleTextBounds(string text, in PaintKey paintKey)
		{
			return GetBubbleTextBounds(text, in paintKey);
		}

		void IPixelCanvas.FillBetweenArcs(float x, float y, float innerRadius, float radius, bool positive, in PaintKey paintKey)
		{
			FillBetweenArcs(x, y, innerRadius, radius, positive, in paintKey);
		}

		void IPixelCanvas.DrawImage(ShapeInterIcons image, float x, float y, in PaintKey paintKey)
		{
			DrawImage(image, x, y, paintKey);
		}

		#endregion
	}
}
