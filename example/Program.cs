/*
 * Draws a rectangle, an ellipse and a triangle into one 24x12 PixelMask and prints what each fill
 * call returns. It then prints the set-pixel count and bounding box, and renders the mask with #
 * for set pixels and . for clear ones.
 */
using System;

class Program {
	static void Main() {
		PixelMask mask = new PixelMask(24, 12);
		Console.WriteLine("rectangle: " + mask.FillRectangle(1, 1, 6, 4));
		Console.WriteLine("ellipse: " + mask.FillEllipse(9, 1, 21, 10));
		PixTwixLib.PixTwix.TPoint[] triangle = new PixTwixLib.PixTwix.TPoint[3];
		triangle[0].x = 1;
		triangle[0].y = 6;
		triangle[1].x = 8;
		triangle[1].y = 11;
		triangle[2].x = 1;
		triangle[2].y = 11;
		Console.WriteLine("polygon: " + mask.FillPolygon(triangle));
		Console.WriteLine("set: " + mask.CountSet());
		PixTwixLib.PixTwix.TRect box = mask.GetBoundingBox();
		Console.WriteLine("bounding box: " + box.Left + "," + box.Top + " to " + box.Right + "," + box.Bottom);
		// The y loop is outside the x loop, so each printed line is one row of the mask.
		for (int y = 0; y < 12; y++) {
			string row = "";
			for (int x = 0; x < 24; x++) {
				row += mask.GetPixel(x, y) ? "#" : ".";
			}
			Console.WriteLine(row);
		}
	}
}
