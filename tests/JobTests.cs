using System;
using TranscribeFile.ViewModels;
using Xunit;

namespace TranscribeFile.Tests
{
	public sealed class JobTests
	{
		[Fact]
		public void jobResultForWholeAndPartialJobs()
		{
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
			Assert.Equal(string.Join(Environment.NewLine,
				"Transcribed 1 audio file out of 5",
				"Combined duration of input audio: 2:05",
				"Transcribe speed relative to real time: 41700"), partial.ToString());
		}
		//
		[Fact]
		public void totalProgressIsIndefiniteOnlyWhileListingTracks()
		{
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
			Assert.Equal("Transcribe speech to text", ((VoxtralOptions)options).formatSummary());
		}
	}
}
