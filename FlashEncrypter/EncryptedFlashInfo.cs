/*
 * Declares enumerations for a flash status and a synchronization mode, plus a struct of public
 * fields grouping a path, key name, hint, image, status and last synchronization time.
 */
using System;

namespace FlashEncrypter
{

	public enum FlashStatus {unknown, connected, nopassword, imagechanged, synchronized, errorsSynchronized};

	public enum SynchronizeMode {IfDifferent, IfOlder, Always, Synchronize};

	public struct EncryptedFlashInfo
	{
		public string path;
		public string keyName;
		public string keyHint;
		public string flashName;
		public string Image;
		public FlashStatus Status;
		public DateTime lastSynchronization;
	}
}
