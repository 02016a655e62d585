/*
 * xUnit facts that run PixelMask through its fill, query and geometry calls and state the result
 * each call is expected to give. Every fact builds its own mask, so no state carries from one fact
 * to the next. Points turns a flat coordinate list into a TPoint array, and AssertBox checks all
 * four edges of a TRect in one assert.
 */
using System;
using Xunit;

public class PixelMaskTests {
	/// <summary>
	/// Reads xy as x,y pairs; a trailing odd value is dropped by the integer halving.
	/// </summary>
	private static PixTwixLib.PixTwix.TPoint[] Points(params int[] xy) {
		PixTwixLib.PixTwix.TPoint[] points = new PixTwixLib.PixTwix.TPoint[xy.Length / 2];
		for (int i = 0; i < points.Length; i++) {
			points[i].x = xy[2 * i];
			points[i].y = xy[2 * i + 1];
		}
		return points;
	}
	private static void AssertBox(PixTwixLib.PixTwix.TRect box, int left, int top, int right, int bottom) {
		Assert.Equal(new int[] { left, top, right, bottom }, new int[] { box.Left, box.Top, box.Right, box.Bottom });
	}
	[Fact]
	public void NewMaskIsClear() {
		PixelMask mask = new PixelMask(4, 3);
		Assert.Equal(0, mask.CountSet());
		Assert.False(mask.GetPixel(3, 2));
	}
	[Fact]
	public void FillClearAndInvertTheWholeMask() {
		PixelMask mask = new PixelMask(4, 3);
		mask.Fill(true);
		Assert.Equal(12, mask.CountSet());
		Assert.True(mask.TryClearAll());
		Assert.Equal(0, mask.CountSet());
		Assert.True(mask.TryFillAll());
		Assert.Equal(12, mask.CountSet());
		// Clearing one of the 12 set pixels and then inverting should leave only that pixel set.
		mask.TrySetPixel(1, 2, false);
		Assert.True(mask.TryInvert());
		Assert.Equal(1, mask.CountSet());
		Assert.True(mask.GetPixel(1, 2));
	}
	[Fact]
	public void SetAndReadOnePixel() {
		PixelMask mask = new PixelMask(4, 3);
		Assert.True(mask.TrySetPixel(3, 1, true));
		Assert.True(mask.GetPixel(3, 1));
		Assert.False(mask.GetPixel(1, 2));
		Assert.False(mask.TrySetPixel(4, 1, true));
		Assert.False(mask.TrySetPixel(0, -1, true));
	}
	[Fact]
	public void CountSetCountsOnlySetPixels() {
		PixelMask mask = new PixelMask(4, 3);
		mask.TrySetPixel(0, 0, true);
		mask.TrySetPixel(3, 2, true);
		// Setting a pixel that is already set must not count it twice.
		mask.TrySetPixel(3, 2, true);
		Assert.Equal(2, mask.CountSet());
	}
	[Fact]
	public void FillRectangleOrdersCornersAndClamps() {
		PixelMask mask = new PixelMask(10, 10);
		// The corners are given in reverse order but still cover the inclusive 3x3 block from 0,0
		// to 2,2.
		Assert.Equal(9, mask.FillRectangle(2, 2, 0, 0));
		Assert.True(mask.GetPixel(0, 0));
		Assert.False(mask.GetPixel(3, 2));
		// Clamped to the 10x10 mask, this covers only 8..9 on each axis, which is 4 pixels, for 9
		// + 4 = 13 in all.
		Assert.Equal(4, mask.FillRectangle(8, 8, 12, 12));
		Assert.Equal(13, mask.CountSet());
		Assert.Equal(0, mask.FillRectangle(12, 0, 15, 3));
	}
	[Fact]
	public void FillEllipseFillsOnlyItsPixelsOnTheImage() {
		PixelMask mask = new PixelMask(10, 10);
		// A radius-2 disc centred at 2,2 holds 13 pixels: the centre, four neighbours, four
		// diagonals and four at distance 2. The corner 0,0 falls outside it.
		Assert.Equal(13, mask.FillEllipse(0, 0, 4, 4));
		Assert.True(mask.GetPixel(2, 0));
		Assert.False(mask.GetPixel(0, 0));
		mask = new PixelMask(10, 10);
		// Centred on 0,0, only the quarter with non-negative x and y lands on the mask: 0,0 1,0
		// 2,0 0,1 1,1 0,2.
		Assert.Equal(6, mask.FillEllipse(-2, -2, 2, 2));
		Assert.Equal(6, mask.CountSet());
	}
	[Fact]
	public void FillPolygonReachesTheLastColumnAndRow() {
		PixelMask mask = new PixelMask(10, 10);
		PixTwixLib.PixTwix.TPoint[] square = Points(-3, 0, 12, 0, 12, 9, 0, 9);
		Assert.Equal(81, mask.FillPolygon(square));
		// The call is expected to clamp the caller's vertices in place.
		Assert.Equal(Points(0, 0, 9, 0, 9, 9, 0, 9), square);
		Assert.True(mask.GetPixel(9, 9));
		Assert.Equal(81, mask.CountSet());
	}
	[Fact]
	public void FillPolygonWithFewerThanThreeVerticesMarksNothing() {
		PixelMask mask = new PixelMask(10, 10);
		// Two vertices make no polygon, so the call returns -1 and the mask stays clear.
		Assert.Equal(-1, mask.FillPolygon(Points(1, 1, 5, 5)));
		Assert.Equal(0, mask.CountSet());
	}
	[Fact]
	public void IsPointInPolygon() {
		PixelMask mask = new PixelMask(10, 10);
		PixTwixLib.PixTwix.TPoint[] triangle = Points(0, 0, 8, 0, 0, 8);
		// The hypotenuse is x + y = 8, so 2,2 (sum 4) lies inside and 6,6 (sum 12) lies outside.
		Assert.True(mask.IsPointInPolygon(triangle, Points(2, 2)[0]));
		Assert.False(mask.IsPointInPolygon(triangle, Points(6, 6)[0]));
	}
	[Fact]
	public void AngleBetweenGivesTheShortestSignedTurn() {
		PixelMask mask = new PixelMask(1, 1);
		Assert.Equal(Math.PI / 2, mask.AngleBetween(1, 0, 0, 1), 12);
		// The directions sit at 135 and -135 degrees, which gives a raw difference of -270. The
		// shortest turn is +90, so the result must wrap.
		Assert.Equal(Math.PI / 2, mask.AngleBetween(-1, 1, -1, -1), 12);
		Assert.Equal(-Math.PI / 2, mask.AngleBetween(-1, -1, -1, 1), 12);
	}
	[Fact]
	public void GetBoundingBoxIsInclusive() {
		PixelMask mask = new PixelMask(10, 10);
		AssertBox(mask.GetBoundingBox(), 0, 0, 0, 0);
		mask.TrySetPixel(9, 5, true);
		// Edges are inclusive, so a single pixel gives equal left and right and equal top and
		// bottom.
		AssertBox(mask.GetBoundingBox(), 9, 5, 9, 5);
		mask.TrySetPixel(3, 9, true);
		AssertBox(mask.GetBoundingBox(), 3, 5, 9, 9);
	}
	[Fact]
	public void FreedMaskRefusesEveryCall() {
		PixelMask mask = new PixelMask(4, 3);
		mask.Free();
		Assert.False(mask.TryFillAll());
		Assert.False(mask.TryClearAll());
		Assert.False(mask.TryInvert());
		Assert.False(mask.TrySetPixel(0, 0, true));
		Assert.Equal(-1, mask.FillRectangle(0, 0, 1, 1));
		Assert.Equal(-1, mask.FillEllipse(0, 0, 2, 2));
		// Reads are expected to throw, while the other calls report failure through their return
		// values.
		Assert.ThrowsAny<Exception>(() => mask.GetPixel(0, 0));
	}
}
