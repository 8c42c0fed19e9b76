/*
 * Tests of the input queue. xUnit makes a new instance for each test, so each test gets its own
 * temporary folder, which Dispose deletes with its contents. They check that adding a folder also
 * takes audio files from its subfolders, matching extensions whatever their case. They also check
 * that one file under two spellings is queued once, that removed files can be queued again, and
 * how a failure shows on a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TranscribeFile.ViewModels;
using Xunit;

namespace TranscribeFile.Tests
{
	/// <summary>
	/// The queue, with a null owner in place of the window: a call that reaches it is a message
	/// shown, which throws NullReferenceException here.
	/// </summary>
	public sealed class InputFilesTests : IDisposable
	{
		private readonly string folder = Directory.CreateTempSubdirectory().FullName;
		private readonly InputFilesVM files = new InputFilesVM(null);
		//
		public void Dispose() => Directory.Delete(this.folder, true);
		//
		private string create(string name)
		{
			string path = Path.Combine(this.folder, name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			// Empty files are enough for the queue to accept them.
			File.WriteAllBytes(path, Array.Empty<byte>());
			return path;
		}
		//
		private string[] queued() => this.files.collection.Select(f => f.ToString()).OrderBy(p => p).ToArray();
		//
		[Fact]
		public void addFolderQueuesAudioFilesOnce()
		{
			string a = this.create("a.wav");
			string b = this.create(Path.Combine("sub", "b.MP3"));
			this.create("notes.txt");
			this.create("noext");
			//
			this.files.addFolder(Path.Combine(this.folder, "missing"));
			Assert.Empty(this.files.collection);
			this.files.addFolder(this.folder);
			Assert.Equal(new[] { a, b }, this.queued());
		}
		//
		[Fact]
		public void twoSpellingsOfOnePathAreQueuedOnce()
		{
			string a = this.create("a.wav");
			// GetFullPath resolves the .. without the folder existing, and FileID ignores case, so
			// this path equals a.
			string other = Path.Combine(this.folder, "sub", "..", "A.WAV");
			// The null owner throws when the "already on the list" message is due.
			Assert.Throws<NullReferenceException>(() => this.files.addAudioFiles(new[] { a, other }, "Add"));
			// a stays queued even though the message about the duplicate threw.
			Assert.Equal(new[] { a }, this.queued());
		}
		//
		[Fact]
		public void removedFilesCanBeQueuedAgain()
		{
			string a = this.create("a.wav");
			string b = this.create("b.wav");
			this.files.addAudioFiles(new[] { a, b }, "Add");
			//
			this.files.collection[0].actRemove();
			Assert.Equal(1, this.files.addAudioFiles(new[] { a }, "Add").added);
			Assert.Equal(2, this.files.collection.Count);
			//
			this.files.removeAll();
			Assert.Empty(this.files.collection);
			Assert.Equal(2, this.files.addAudioFiles(new[] { a, b }, "Add").added);
		}
		//
		[Fact]
		public void setFailedShowsWhatAndTrimmedMessage()
		{
			InputFileVM file = new InputFileVM(this.files, "a.wav", FileID.fromPath("a.wav"));
			List<string> names = new List<string>();
			file.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
			//
			file.setFailed("Unable to decode the file", new InvalidDataException("  Not a WAV file.\n"));
			Assert.Equal(eFileState.Failed, file.state);
			Assert.Equal("Unable to decode the file\nNot a WAV file.", file.statusTooltip);
			// A single notification with a null name, which WPF takes as every property changed.
			Assert.Equal(new string[] { null }, names);
		}
	}
}
