using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

using Whisper.Utils;

namespace TranscribeFile.ViewModels
{
	/// <summary>
	/// total counts every path seen and added counts only new ones. messageShown means a message box
	/// was already shown, whether info or error.
	/// </summary>
	readonly struct AddStatus
	{
		public AddStatus(int total, int added, bool messageShown)
		{
			this.total = total;
			this.added = added;
			this.messageShown = messageShown;
		}
		//
		public readonly int total;
		public readonly int added;
		public readonly bool messageShown;
	}
	//
	public sealed class InputFilesVM
	{
		public ObservableCollection<InputFileVM> collection { get; } = new ObservableCollection<InputFileVM>();
		private readonly MainWindowVM owner;
		/// <summary>
		/// Mirrors the IDs in collection and catches duplicates by FileID. Every removal must
		/// update both, or a removed file could never be added again.
		/// </summary>
		private readonly HashSet<FileID> fileIDs = new HashSet<FileID>();
		//
		internal InputFilesVM(MainWindowVM owner) => this.owner = owner;
		//
		internal void removeInput(InputFileVM file)
		{
			// Drop the ID too, so the same file can be queued again later.
			this.collection.Remove(file);
			this.fileIDs.Remove(file.id);
		}
		//
		internal AddStatus addAudioFiles(IEnumerable<string> paths, string title)
		{
			// Collect any necessary diagnostic information in the process.
			int total = 0;
			int added = 0;
			// Paths may be a lazy directory walk that throws partway through. Files added before
			// the failure stay on the list.
			try {
				foreach (string path in paths) {
					total++;
					var id = FileID.fromPath(path);
					if (fileIDs.Add(id)) {
						// Ignore duplicates.
						this.collection.Add(new InputFileVM(this, path, id));
						added++;
					}
					//
				}
				// Also true when total is zero. No message is shown then, so addBatch can report
				// the empty result itself.
				if (total == added)
					return new AddStatus(total, added, false);
				//
				string message;
				if (added > 0)
					message = "Some of the input files were already on the list";
				else
					message = "All input files were already on the list";
				//
				owner.showInfo(message, title);
				// The same contents (potentially) were added twice but nothing out of the ordinary.
				return new AddStatus(total, added, true);
			}
			catch (Exception ex) {
				owner.showError("Unable to add files", ex);
				return new AddStatus(total, added, true);
			}
		}
		//
		private void addBatch(IEnumerable<string> paths, string title)
		{
			// The fact there are no files is indistinguishable from an error, unless we test here.
			AddStatus status = this.addAudioFiles(paths, title);
			if (status.messageShown || status.total != 0)
				// Either a message was shown, or files were found and none needed one.
				return;
			//
			// Display this to indicate everything went fine but no audio files were found.
			owner.showInfo("No audio files found there", title);
		}
		//
		internal void addFolder(string folder)
		{
			// A missing folder is ignored without any message.
			if (!Directory.Exists(folder))
				return;
			//
			this.addBatch(listFiles(folder), "Add Folder");
		}
		//
		internal void drop(System.Windows.IDataObject data)
		{
			if (data.GetDataPresent(System.Windows.DataFormats.FileDrop)) {
				var paths = (string[])data.GetData(System.Windows.DataFormats.FileDrop);
				addBatch(listFiles(paths), "Drop Files");
			}
			else
				owner.showInfo("The thing you have dropped here is not a list of files", "Drop Files");
			//
		}
		//
		private static readonly HashSet<string> knownExtensions =
			new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
				".mp3", ".wav", ".wma", ".aac", ".m4a", ".flac", ".ogg",
				".aiff", ".alac", ".amr", ".opus", ".mkv", ".mp4", ".mpeg4",
			};
		//
		// A safeguard to avoid needless decoding errors. We'll include some rarer
		//   extensions support of which may not be obvious to users otherwise.
		private static bool knownAudioExtension(string path)
		{
			// GetExtension includes the dot and returns empty for none. The set ignores case, so
			// ".MP3" matches.
			string ext = Path.GetExtension(path);
			if (string.IsNullOrWhiteSpace(ext))
				return false;
			//
			return knownExtensions.Contains(ext);
		}
		//
		private static IEnumerable<string> listFiles(string folder)
		{
			// Walks every subfolder lazily. An I/O error here surfaces inside addAudioFiles' try
			// block.
			foreach (string path in Directory.EnumerateFiles(folder, "*.*", SearchOption.AllDirectories)) {
				if (knownAudioExtension(path))
					yield return path;
				//
			}
		}
		//
		private static IEnumerable<string> listFiles(string[] paths)
		{
			foreach (string path in paths) {
				// Dropped folders expand recursively. A dropped file with an unknown extension is
				// skipped silently, as are paths that no longer exist.
				if (Directory.Exists(path)) {
					foreach (string file in listFiles(path))
						yield return file;
					//
				}
				else if (File.Exists(path) && knownAudioExtension(path))
					yield return path;
				//
				// Ignore all other inputs.
			}
		}
		//
		internal bool empty => this.collection.Count <= 0;
		//
		internal void removeAll()
		{
			// An empty list gets a message instead of a silent no-op.
			if (this.empty) {
				owner.showInfo("The input file list is empty.\nThere is nothing to remove.", "Remove All Files");
				return;
			}
			//
			this.collection.Clear();
			// Clearing the IDs lets the same files be added again.
			this.fileIDs.Clear();
		}
	}
}
