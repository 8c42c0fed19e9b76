/*
 * Tracks the job state and overall progress bar for data binding, with calls that may come from
 * worker threads. State changes are marshalled to the dispatcher with cached delegates and
 * pre-boxed arguments, while progress numbers are guarded by syncRoot. jobStarting enters
 * ListTracks. fileStarting gives each file a slice of the total bar, set by a start and a width.
 * onFileBegin converts the file's duration into a tick multiplier. onWindowBegin and onWindowEnd
 * then turn timestamps into fractions of that file. For example, fileStarting(0.5, 0.25), a 100 s
 * file and a window ending at 40 s give 0.4 × 0.25 + 0.5 = 0.6.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace TranscribeFile.ViewModels
{
	public sealed class ProgressVM : INotifyPropertyChanged
	{
		private readonly Dispatcher dispatcher;
		private readonly Action<eJobState> pfnUpdateState;
		private readonly Action pfnTotalProgress;
		private eJobState state;
		private double timeMultiplier;
		private double m_progress;
		//
		private readonly PropertyChangedEventArgs pceaAll = new PropertyChangedEventArgs(null);
		private readonly PropertyChangedEventArgs pceaTotalProgress = new PropertyChangedEventArgs(nameof(totalProgressValue));
		private readonly PropertyChangedEventArgs pceaTotalProgressMessage = new PropertyChangedEventArgs(nameof(totalProgressMessage));
		//
		public string totalProgressMessage { get; private set; } = string.Empty;
		//
		internal ProgressVM(Dispatcher dispatcher)
		{
			this.dispatcher = dispatcher;
			// Cached once, so marshalling to the dispatcher creates no new delegate per call.
			this.pfnUpdateState = updateStateImpl;
			this.pfnTotalProgress = updateTotalProgressImpl;
			this.fileProgress = new Whisper.ViewModels.FileProgressVM(dispatcher);
		}
		//
		public Visibility visControl => this.state.visProgressPanel();
		public Visibility visFileProgress => this.state.visFileProgress();
		public Visibility visTotalProgress => this.state.visTotalProgress();
		public bool totalProgressIndefinite => this.state.totalProgressIndefinite();
		//
		public Whisper.ViewModels.FileProgressVM fileProgress { get; }
		//
		public event PropertyChangedEventHandler PropertyChanged;
		//
		internal void onFileBegin(TimeSpan duration)
		{
			// Per-file progress restarts at zero; the multiplier turns ticks into a 0–1 fraction
			// of this file.
			this.timeMultiplier = 1d / duration.Ticks;
			lock (this.syncRoot) {
				this.m_progress = 0d;
			}
			//
			this.updateState(eJobState.Transcribe);
		}
		//
		private readonly struct ProgressStruct
		{
			public readonly double completed;
			public readonly double pending;
			//
			public ProgressStruct(double completed, double pending)
			{
				this.completed = completed;
				this.pending = pending;
			}
		}
		//
		private void updateWithMax(double completed, double pending)
		{
			lock (this.syncRoot) {
				// Progress never moves back: a window starting before the furthest reported point
				// leaves the bar where it is, and 1 caps the result.
				completed = Math.Max(completed, this.m_progress);
				completed = Math.Min(completed, 1);
				this.m_progress = completed;
				this.totalProgressValue = completed * this.totalProgressMul + this.totalProgressMin;
			}
		}
		//
		internal void onWindowBegin(TimeSpan begin, TimeSpan end)
		{
			this.updateWithMax(this.timeMultiplier * begin.Ticks, this.timeMultiplier * end.Ticks);
			this.updateState(eJobState.Transcribe);
		}
		//
		internal void onWindowEnd(TimeSpan end)
		{
			double completed = this.timeMultiplier * end.Ticks;
			this.updateWithMax(completed, 0);
			this.updateState(eJobState.Transcribe);
		}
		//
		private void updateState(eJobState newState)
		{
			// Off the UI thread the update is queued and this call returns at once, so the state
			// changes later.
			if (!this.dispatcher.CheckAccess()) {
				this.dispatcher.BeginInvoke(this.pfnUpdateState, newState.arguments());
				return;
			}
			//
			this.updateStateImpl(newState);
		}
		//
		private void updateStateImpl(eJobState newState)
		{
			// A real state change refreshes every binding, since visibility depends on state; an
			// unchanged state only refreshes the progress value.
			bool anyChanged = newState != this.state;
			this.state = newState;
			PropertyChangedEventHandler pch = this.PropertyChanged;
			if (pch == null) return;
			//
			if (anyChanged)
				pch(this, this.pceaAll);
			else
				pch(this, this.pceaTotalProgress);
			//
		}
		/// <summary>
		/// Raised when only the slice and message changed, leaving visibility bindings untouched.
		/// </summary>
		private void updateTotalProgressImpl()
		{
			PropertyChangedEventHandler pch = this.PropertyChanged;
			if (pch == null) return;
			//
			pch(this, this.pceaTotalProgress);
			pch(this, this.pceaTotalProgressMessage);
		}
		//
		public double totalProgressValue { get; private set; }
		//
		internal void jobStarting()
		{
			this.totalProgressMessage = "Enumerating audio tracks in the source files…";
			this.updateState(eJobState.ListTracks);
		}
		//
		internal void fileStarting(double progressMin, double progressMul, string message)
		{
			lock (this.syncRoot) {
				this.totalProgressValue = progressMin;
				this.totalProgressMessage = message;
				this.totalProgressMin = progressMin;
				this.totalProgressMul = progressMul;
			}
			// Switching into Transcribe already triggers a full refresh that covers the new
			// message; otherwise only progress and message are announced, on the UI thread.
			if (this.state != eJobState.Transcribe)
				this.updateState(eJobState.Transcribe);
			else if (!this.dispatcher.CheckAccess())
				this.dispatcher.BeginInvoke(this.pfnTotalProgress);
			else
				this.updateTotalProgressImpl();
			//
		}
		//
		internal void setIdleState() => this.updateState(eJobState.Idle);
		//
		private readonly object syncRoot = new object();
		private double totalProgressMin;
		private double totalProgressMul;
		//
		private sealed class RestoreState : IDisposable
		{
			private readonly ProgressVM owner;
			private readonly eJobState prevState;
			//
			public RestoreState(ProgressVM owner)
			{
				this.owner = owner;
				// Captured at creation, so disposing returns to whatever state preceded track
				// selection, e.g. ListTracks → SelectTracks → ListTracks.
				this.prevState = owner.state;
			}

			public void Dispose()
			{
				this.owner.updateState(this.prevState);
			}
		}
		//
		internal IDisposable selectTracks()
		{
			RestoreState rs = new RestoreState(this);
			this.updateState(eJobState.SelectTracks);
			return rs;
		}
	}
}
