class b {
	// A full turn in radians.
	public const double e = 6.283185307179586;
}
