using System;
using System.IO;

namespace TranscribeFile.ViewModels
{
	/// <summary>
	/// Identifies a file whatever the spelling of its path: the full path, compared ignoring case
	/// as Windows paths are.
	/// </summary>
	internal readonly struct FileID : IEquatable<FileID>
	{
		private readonly string fullPath;
		//
		private FileID(string fullPath) => this.fullPath = fullPath;
		//
		public static FileID fromPath(string path) => new FileID(Path.GetFullPath(path));
		//
		public bool Equals(FileID other) =>
			StringComparer.OrdinalIgnoreCase.Equals(this.fullPath, other.fullPath);
		//
		public override bool Equals(object obj) => obj is FileID other && this.Equals(other);
		//
		public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(this.fullPath);
	}
}
