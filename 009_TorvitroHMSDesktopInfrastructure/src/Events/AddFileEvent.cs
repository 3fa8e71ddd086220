/*
 * Prism pub/sub event that carries a batch of files, as name and byte content pairs, to
 * subscribers.
 */
using System.Collections.Generic;
using Prism.Events;

namespace Torvitro.HMS.Desktop.Infrastructure.Events
{
	public class AddFileEvent : PubSubEvent<AddFileEventArgs> { }

	public class AddFileEventArgs
	{
		public AddFileEventArgs(AddFileInfo[] files)
		{
			Files = files;
		}
	
		public AddFileInfo[] Files { get; }
		/// <summary>
		/// The set starts empty and belongs to one args instance, so handlers sharing the same
		/// payload can record which identities they have handled.
		/// </summary>
		public HashSet<string> ProcessedIdentities { get; } = new HashSet<string>();
	}

	public class AddFileInfo
	{
		public AddFileInfo(string fileName, byte[] content)
		{
			FileName = fileName;
			Content = content;
		}

		public string FileName { get; }
		public byte[] Content { get; }
	}
}
