namespace TranscribeFile.ViewModels
{
	/// <summary>
	/// Where one queued file stands in a job. The order matches InputFileVM's s_statusIcons, which
	/// is indexed by (byte)state.
	/// </summary>
	internal enum eFileState : byte
	{
		Idle,
		Pending,
		Processing,
		Failed,
		Completed,
	}
}
