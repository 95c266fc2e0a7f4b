public static class Timer {
	/// Minutes, seconds and hundredths: 75.5 gives "01:15.50".
	public static string FormatFloatTime( float seconds ) {
		int hundredths = (int)( seconds * 100 );
		return string.Format( "{0:00}:{1:00}.{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100 );
	}
}
