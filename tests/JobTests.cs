/*
 * Tests of the job's summary text, of which job state has an indefinite overall bar, of the
 * Voxtral summary, and of overall progress never falling back.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using TranscribeFile.ViewModels;
using Xunit;

namespace TranscribeFile.Tests
{
	public sealed class JobTests
	{
		[Fact]
		public void jobResultForWholeAndPartialJobs()
		{
			// 3723 s of audio in 298 s is 12.49, shown as 12.5.
			JobResult whole = new JobResult {
				inputs = 3, decoded = 3, transcribed = 3,
				totalAudio = new TimeSpan(1, 2, 3), elapsed = TimeSpan.FromSeconds(298),
			};
			Assert.Equal(string.Join(Environment.NewLine,
				"Transcribed 3 audio files",
				"Combined duration of input audio: 1:02:03",
				"Transcribe speed relative to real time: 12.5"), whole.ToString());
			//
			JobResult partial = new JobResult {
				inputs = 5, decoded = 2, transcribed = 1,
				totalAudio = TimeSpan.FromSeconds(125), elapsed = TimeSpan.FromMilliseconds(3),
			};
			// 125 s in 3 ms is about 41667, which three significant digits make 41700.
			Assert.Equal(string.Join(Environment.NewLine,
				"Transcribed 1 audio file out of 5",
				"Combined duration of input audio: 2:05",
				"Transcribe speed relative to real time: 41700"), partial.ToString());
		}
		//
		[Fact]
		public void totalProgressIsIndefiniteOnlyWhileListingTracks()
		{
			// Every member of eJobState is checked; only ListTracks is indefinite.
			Assert.True(eJobState.ListTracks.totalProgressIndefinite());
			Assert.False(eJobState.Idle.totalProgressIndefinite());
			Assert.False(eJobState.SelectTracks.totalProgressIndefinite());
			Assert.False(eJobState.Transcribe.totalProgressIndefinite());
		}
		//
		[Fact]
		public void voxtralSummaryWithNoFilter()
		{
			// Through the implicit conversion that the window's Transcribe uses.
			EngineFileOptions options = new Voxtral.VoxtralFileOptions();
			// Default options carry TokenFilter.none.
			Assert.Equal("Transcribe speech to text", ((VoxtralOptions)options).formatSummary());
		}
		//
		[Fact]
		public void totalProgressNeverMovesBackWithinAFile()
		{
			// Built bare, since its Dispatcher can't load on plain .NET. The file's slice is the
			// whole bar, and a window reports 0.3 after another reported 0.5.
			ProgressVM progress = (ProgressVM)RuntimeHelpers.GetUninitializedObject(typeof(ProgressVM));
			// No constructor runs, so syncRoot and totalProgressMul must be set by hand here.
			const BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Instance;
			typeof(ProgressVM).GetField("syncRoot", bf).SetValue(progress, new object());
			typeof(ProgressVM).GetField("totalProgressMul", bf).SetValue(progress, 1d);
			MethodInfo updateWithMax = typeof(ProgressVM).GetMethod("updateWithMax", bf);
			updateWithMax.Invoke(progress, new object[] { 0.5, 0d });
			updateWithMax.Invoke(progress, new object[] { 0.3, 0d });
			// The lower 0.3 leaves the value at the earlier 0.5.
			Assert.Equal(0.5, progress.totalProgressValue);
		}
	}
}
