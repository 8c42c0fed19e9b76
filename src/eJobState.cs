namespace TranscribeFile.ViewModels
{
	/// <summary>
	/// Where a job stands. The order matches JobStates' boxedStates and its bitmaps, which use
	/// (byte)state as the index and the bit number.
	/// </summary>
	internal enum eJobState : byte
	{
		Idle,
		ListTracks,
		SelectTracks,
		Transcribe,
	}
}
