/*
 * Keeps a width-by-height grid of booleans indexed [x, y], with whole-grid operations (fill,
 * clear, invert, count, bounding box) and shape fills that set pixels true and return how many
 * were set. Rectangle and ellipse corners are put in order by Normalize, then kept inside the grid
 * either by ClampToImage or by a per-pixel IsInBounds test. Polygons are filled by testing each
 * pixel of their clamped bounding box with an angle-sum inside test. The Try methods and the
 * rectangle and ellipse fills turn a caught exception into false or -1.
 */
using System;

public class PixelMask {
	private bool[,] pixels;
	private int width;
	private int height;
	public PixelMask(int image_width, int image_height) {
		width = image_width;
		height = image_height;
		// The array is indexed [x, y], so its first dimension is the width.
		pixels = new bool[image_width, image_height];
		Fill(false);
	}
	/// <summary>
	/// After this the grid is null, so anything that touches pixels throws; the Try methods and the
	/// rectangle and ellipse fills catch that and report failure.
	/// </summary>
	public void Free() {
		pixels = null;
	}
	public void Fill(bool value) {
		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++) {
				pixels[x, y] = value;
			}
		}
	}
	public int CountSet() {
		int count = 0;
		for (int y = 0; y < height; y++) {
			for (int x = 0; x < width; x++) {
				if (pixels[x, y]) {
					count++;
				}
			}
		}
		return count;
	}
	/// <summary>
	/// Returns the signed turn from the direction of (x1, y1) to that of (x2, y2), seen from the
	/// origin; the loops shift the difference by global::b.e while it lies outside -π..π. Example:
	/// (1,0) to (0,1) gives π/2 with no shift.
	/// </summary>
	public double AngleBetween(int x1, int y1, int x2, int y2) {
		double angle1 = Math.Atan2(y1, x1);
		double angle2 = Math.Atan2(y2, x2);
		double delta = angle2 - angle1;
		while (delta > Math.PI) {
			delta -= global::b.e;
		}
		while (delta < -Math.PI) {
			delta += global::b.e;
		}
		return delta;
	}
	/// <summary>
	/// Sums the signed angles each edge subtends at point, the modulo wrapping the last vertex to
	/// the first; a loop around the point adds up to about ±2π, one that misses it to about 0, so π
	/// splits them. Example: square (0,0),(2,0),(2,2),(0,2) and point (1,1) give four turns of π/2.
	/// </summary>
	public bool IsPointInPolygon(PixTwixLib.PixTwix.TPoint[] polygon, PixTwixLib.PixTwix.TPoint point) {
		int index;
		int count;
		double angleSum = 0d;
		for (count = polygon.GetUpperBound(0) + 1, index = 0; index < count; index++) {
			PixTwixLib.PixTwix.TPoint first;
			first.x = polygon[index].x - point.x;
			first.y = polygon[index].y - point.y;
			PixTwixLib.PixTwix.TPoint second;
			second.x = polygon[(index + 1) % count].x - point.x;
			second.y = polygon[(index + 1) % count].y - point.y;
			angleSum += AngleBetween(first.x, first.y, second.x, second.y);
		}
		if (Math.Abs(angleSum) < Math.PI) {
			return false;
		}
		return true;
	}
	private bool IsInBounds(int x, int y) {
		return x >= 0 & x < width & y >= 0 & y < height;
	}
	/// <summary>
	/// Each edge is clamped on its own without reordering, so a box wholly off one side can come
	/// out with Left &gt; Right and the fill loops then run zero times. Example: Left = Right = -5
	/// becomes Left 0, Right -5.
	/// </summary>
	private PixTwixLib.PixTwix.TRect ClampToImage(PixTwixLib.PixTwix.TRect rect) {
		if (rect.Right > width - 1) {
			rect.Right = width - 1;
		}
		if (rect.Left < 0) {
			rect.Left = 0;
		}
		if (rect.Bottom > height - 1) {
			rect.Bottom = height - 1;
		}
		if (rect.Top < 0) {
			rect.Top = 0;
		}
		return rect;
	}
	/// <summary>
	/// Swapped edges are read from the original rect, so afterwards Left ≤ Right and Top ≤ Bottom.
	/// </summary>
	private PixTwixLib.PixTwix.TRect Normalize(PixTwixLib.PixTwix.TRect rect) {
		PixTwixLib.PixTwix.TRect result = rect;
		if (result.Right < result.Left) {
			result.Left = rect.Right;
			result.Right = rect.Left;
		}
		if (result.Bottom < result.Top) {
			result.Top = rect.Bottom;
			result.Bottom = rect.Top;
		}
		return result;
	}
	public bool TryFillAll() {
		try {
			Fill(true);
			return true;
		} catch {
			return false;
		}
	}
	public bool TryClearAll() {
		try {
			Fill(false);
			return true;
		} catch {
			return false;
		}
	}
	public bool TryInvert() {
		try {
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					pixels[x, y] = !pixels[x, y];
				}
			}
			return true;
		} catch {
			return false;
		}
	}
	public bool GetPixel(int x, int y) {
		return pixels[x, y];
	}
	public bool TrySetPixel(int x, int y, bool value) {
		try {
			pixels[x, y] = value;
			return true;
		} catch {
			return false;
		}
	}
	/// <summary>
	/// Returns -1 for fewer than three vertices, otherwise the number of pixels set, counting
	/// pixels that were already true.
	/// </summary>
	public int FillPolygon(PixTwixLib.PixTwix.TPoint[] polygon) {
		if (polygon.GetUpperBound(0) + 1 < 3) {
			return -1;
		}
		int index;
		// The caller's array is changed in place: each vertex is clamped to 0..width-1 and
		// 0..height-1 before the scan.
		for (index = 0; index < polygon.GetUpperBound(0) + 1; index++) {
			if (polygon[index].x < 0) {
				polygon[index].x = 0;
			}
			if (polygon[index].x > width - 1) {
				polygon[index].x = width - 1;
			}
			if (polygon[index].y < 0) {
				polygon[index].y = 0;
			}
			if (polygon[index].y > height - 1) {
				polygon[index].y = height - 1;
			}
		}
		// The search box starts inverted (min at the far edge, max at 0) so any clamped vertex
		// narrows it.
		int minX;
		int maxX = 0;
		int minY;
		int maxY = 0;
		minX = width - 1;
		minY = height - 1;
		for (index = 0; index < polygon.GetUpperBound(0) + 1; index++) {
			if (polygon[index].x < minX) {
				minX = polygon[index].x;
			}
			if (polygon[index].x > maxX) {
				maxX = polygon[index].x;
			}
			if (polygon[index].y < minY) {
				minY = polygon[index].y;
			}
			if (polygon[index].y > maxY) {
				maxY = polygon[index].y;
			}
		}
		int x;
		int y;
		int filled = 0;
		for (x = minX; x < 1 + maxX; x++) {
			for (y = minY; y < 1 + maxY; y++) {
				PixTwixLib.PixTwix.TPoint point;
				point.x = x;
				point.y = y;
				if (IsPointInPolygon(polygon, point)) {
					pixels[x, y] = true;
					filled++;
				}
			}
		}
		return filled;
	}
	public int FillRectangle(int left, int top, int right, int bottom) {
		PixTwixLib.PixTwix.TRect rect;
		rect.Left = left;
		rect.Top = top;
		rect.Right = right;
		rect.Bottom = bottom;
		int filled = 0;
		try {
			// Normalizing first lets corners come in either order; clamping then keeps the loops
			// inside the grid.
			rect = ClampToImage(Normalize(rect));
			for (int x = rect.Left; x < 1 + rect.Right; x++) {
				for (int y = rect.Top; y < 1 + rect.Bottom; y++) {
					if (IsInBounds(x, y)) {
						pixels[x, y] = true;
						filled++;
					}
				}
			}
			return filled;
		} catch {
			return -1;
		}
	}
	public int FillEllipse(int left, int top, int right, int bottom) {
		PixTwixLib.PixTwix.TRect rect;
		rect.Left = left;
		rect.Top = top;
		rect.Right = right;
		rect.Bottom = bottom;
		double radiusX;
		double radiusY;
		double centerX;
		double centerY;
		int filled = 0;
		try {
			// The box is not clamped, so the ellipse keeps its shape when partly off the grid and
			// IsInBounds drops only outside pixels. Example: corners (0,0),(4,2) give center
			// (2,1), radii 2 and 1, and row y=1 fills x=0..4.
			rect = Normalize(rect);
			centerX = (rect.Left + rect.Right) / 2d;
			centerY = (rect.Top + rect.Bottom) / 2d;
			radiusX = centerX - rect.Left;
			radiusY = centerY - rect.Top;
			for (int x = rect.Left; x < 1 + rect.Right; x++) {
				for (int y = rect.Top; y < 1 + rect.Bottom; y++) {
					// A box one pixel wide or high has radius 0, and its 0/0 gives NaN, which counts
					// as inside so the box fills as a line.
					if (!((x - centerX) * (x - centerX) / (radiusX * radiusX) + (y - centerY) * (y - centerY) / (radiusY * radiusY) > 1d)) {
						if (IsInBounds(x, y)) {
							pixels[x, y] = true;
							filled++;
						}
					}
				}
			}
			return filled;
		} catch {
			return -1;
		}
	}
	/// <summary>
	/// With no pixel set, on a non-empty grid, the min values stay above the max values and are
	/// reset to 0, so the result is the box 0,0,0,0.
	/// </summary>
	public PixTwixLib.PixTwix.TRect GetBoundingBox() {
		int minX = width - 1;
		int minY = height - 1;
		int maxX = 0;
		int maxY = 0;
		int y;
		int x;
		for (y = 0; y < height; y++) {
			for (x = 0; x < width; x++) {
				if (pixels[x, y]) {
					if (x < minX) {
						minX = x;
					}
					if (x > maxX) {
						maxX = x;
					}
					if (y < minY) {
						minY = y;
					}
					if (y > maxY) {
						maxY = y;
					}
				}
			}
		}
		if (minX > maxX) {
			minX = 0;
		}
		if (minY > maxY) {
			minY = 0;
		}
		PixTwixLib.PixTwix.TRect box;
		box.Left = minX;
		box.Top = minY;
		box.Right = maxX;
		box.Bottom = maxY;
		return ClampToImage(Normalize(box));
	}
}
