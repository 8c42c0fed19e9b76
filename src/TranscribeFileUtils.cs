using System;
using System.Globalization;
using System.Text;

namespace TranscribeFile
{
	static class TranscribeFileUtils
	{
		/// <summary>
		/// Appends totalAudio / elapsed with up to three significant digits, e.g. "12.5" for 25 s of
		/// audio transcribed in 2 s.
		/// </summary>
		public static void appendSpeedRatio(StringBuilder sb, TimeSpan totalAudio, TimeSpan elapsed)
		{
			double ratio = totalAudio.Ticks / (double)elapsed.Ticks;
			// G3 rounds to three significant digits; parsing it back prints a large ratio without an
			// exponent, "12300" rather than "1.23E+04".
			ratio = double.Parse(ratio.ToString("G3", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
			sb.Append(ratio);
		}
	}
}
