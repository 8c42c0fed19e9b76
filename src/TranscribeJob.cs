/*
 * Runs one transcription over a copy of the queue, taken in the constructor, on a pool thread. All
 * files go Pending. A first pass reads every duration and marks files it can't decode as Failed. A
 * second pass transcribes the rest in order, giving ProgressVM each file's offset and share of the
 * combined duration. closing() is the only caller that cancels; the loop and the engines both
 * watch the token, and a cancelled job ends without a summary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EngineCommon;

namespace TranscribeFile.ViewModels
{
	/// <summary>
	/// Transcribes a snapshot of the queue with one engine on a worker thread. It drives ProgressVM
	/// and each file's state, and shows the JobResult when it ends.
	/// </summary>
	internal sealed class TranscribeJob
	{
		private readonly MainWindowVM owner;
		private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
		/// <summary>The worker thread's task; complete once the job has ended, cancelled or not.</summary>
		internal readonly Task task;
		//
		public TranscribeJob(MainWindowVM owner, EngineFileOptions options)
		{
			this.owner = owner;
			// Copied here so edits to the list during the job leave the job unchanged.
			InputFileVM[] files = owner.inputFiles.collection.ToArray();
			this.task = Task.Run(() => this.run(files, options));
		}
		//
		private void run(InputFileVM[] files, EngineFileOptions options)
		{
			Stopwatch stopwatch = Stopwatch.StartNew();
			ProgressVM progress = this.owner.progress;
			VoxtralOptions voxtral = options as VoxtralOptions;
			CancellationToken cancel = this.cancellation.Token;
			JobResult result = new JobResult { inputs = files.Length };
			try {
				progress.jobStarting();
				foreach (InputFileVM file in files)
					file.setState(eFileState.Pending);
				//
				var decoded = new List<(InputFileVM file, TimeSpan duration)>();
				foreach (InputFileVM file in files) {
					try {
						TimeSpan duration = AudioFile.readDuration(file.path);
						decoded.Add((file, duration));
						result.totalAudio += duration;
					}
					catch (Exception ex) {
						file.setFailed("Unable to decode the file", ex);
					}
				}
				result.decoded = decoded.Count;
				// Each file's slice of the overall bar is its share of the combined duration.
				double totalTicks = result.totalAudio.Ticks;
				long doneTicks = 0;
				foreach (var (file, duration) in decoded) {
					if (cancel.IsCancellationRequested)
						break;
					//
					string message = Path.GetFileName(file.path);
					if (voxtral != null)
						message = voxtral.formatSummary() + ": " + message;
					//
					progress.fileStarting(doneTicks / totalTicks, duration.Ticks / totalTicks, message);
					// Added before transcribing, so a file that fails still moves the next file's
					// offset on.
					doneTicks += duration.Ticks;
					file.setState(eFileState.Processing);
					progress.onFileBegin(duration);
					try {
						if (voxtral != null)
							Voxtral.VoxtralEngine.transcribe(file.path, in voxtral.options, progress.fileProgress,
								progress.onWindowBegin, progress.onWindowEnd, cancel);
						else
							Whisper.WhisperEngine.transcribe(file.path, in ((WhisperOptions)options).options, progress.fileProgress,
								progress.onWindowBegin, progress.onWindowEnd, cancel);
						//
						file.setState(eFileState.Completed);
						result.transcribed++;
					}
					catch (OperationCanceledException) {
						// Files not yet reached keep their Pending state.
						break;
					}
					catch (Exception ex) {
						file.setFailed("Unable to transcribe the file", ex);
					}
				}
			}
			finally {
				progress.setIdleState();
			}
			//
			result.elapsed = stopwatch.Elapsed;
			if (cancel.IsCancellationRequested)
				return;
			//
			MainWindow window = this.owner.window;
			// run is on a worker thread, so the box is shown through the window's dispatcher.
			window.Dispatcher.BeginInvoke(() =>
				MessageBox.Show(window, result.ToString(), "Transcribe", MessageBoxButton.OK, result.messageImage));
		}
		/// <summary>Answers the window's Closing event.</summary>
		internal WindowCloseResponse closing()
		{
			// If the user confirms, the token is cancelled and the window waits for the task; its
			// next close finds the task complete and proceeds.
			if (this.task.IsCompleted)
				return WindowCloseResponse.proceed();
			//
			if (!this.owner.showCancellationView(this.owner.progress))
				return WindowCloseResponse.cancel();
			//
			this.cancellation.Cancel();
			return WindowCloseResponse.postpone(this.task);
		}
	}
}
