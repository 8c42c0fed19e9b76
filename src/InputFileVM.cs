/*
 * Holds one entry of the input file list: its path, the FileID the owning list uses to spot
 * duplicates, and a processing state. The state decides whether the remove button or the status
 * icon is visible, and which glyph is shown. setState replaces the state and tooltip together,
 * then raises PropertyChanged with a null name so bindings re-read every property. Removal goes
 * through the owner, which drops both the list entry and the ID.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace TranscribeFile.ViewModels
{
	public sealed class InputFileVM : INotifyPropertyChanged
	{
		internal readonly string path;
		/// <summary>
		/// The owner removes this ID from its set on removal, so the same file can be added again
		/// afterwards.
		/// </summary>
		internal readonly FileID id;
		private readonly InputFilesVM owner;
		//
		internal InputFileVM(InputFilesVM owner, string path, FileID id)
		{
			this.owner = owner;
			this.path = path;
			this.id = id;
		}
		//
		public override string ToString() => this.path;
		//
		internal void actRemove() => owner.removeInput(this);
		//
		internal eFileState state { get; private set; }
		//
		public Visibility visRemoveButton =>
			this.state == eFileState.Idle ? Visibility.Visible : Visibility.Hidden;
		public Visibility visStatusIcon =>
			this.state == eFileState.Idle ? Visibility.Hidden : Visibility.Visible;
		//
		// Since this is the only frequently changing property, it doesn't justify to introduce something like
		// ObservableObject to account for a few INotifyPropertyChanged implementations scattered across the code.
		public event PropertyChangedEventHandler PropertyChanged;
		private void refresh()
		{
			// Copying the handler first means a handler unsubscribed after the null check cannot
			// cause a null call.
			PropertyChangedEventHandler pch = PropertyChanged;
			if (pch != null)
				pch.Invoke(this, pceaAllProps);
			//
		}
		//
		private static readonly string[] s_statusIcons = {
			/*eFileState.Idle*/ "\uECCA",
			/*eFileState.Pending*/ "\uF16A",
			/*eFileState.Processing*/ "\uF16A",
			/*eFileState.Failed*/ "\uF87B",
			/*eFileState.Completed*/ "\uE7BA",
		};
		//
		private static readonly PropertyChangedEventArgs pceaAllProps = new PropertyChangedEventArgs(null);
		//
		public string statusIcon => s_statusIcons[(byte)state];
		public string statusTooltip { get; private set; }
		//
		internal void setState(eFileState state, string tooltip = null)
		{
			this.state = state;
			// Passing no tooltip clears any earlier one, such as a failure message.
			this.statusTooltip = tooltip;
			this.refresh();
		}
		//
		internal void setFailed(string what, Exception ex)
		{
			// Tooltip text is the caption, then the trimmed exception message on the next line.
			string message = what + "\n" + ex.Message.Trim();
			this.setState(eFileState.Failed, message);
		}
	}
}
