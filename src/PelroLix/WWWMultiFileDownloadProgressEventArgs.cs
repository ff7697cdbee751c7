using System;
using UnityEngine;

namespace PelroLix
{
	/// <summary>
	/// One finished download out of a batch: the request, how many files the batch has, the index
	/// of the current one and the address it was read from.
	/// </summary>
	public class WWWMultiFileDownloadProgressEventArgs : EventArgs
	{
		public WWW Www { get; private set; }
		public int TotalCount { get; private set; }
		public int CurrentIndex { get; private set; }
		public string Url { get; private set; }

		public WWWMultiFileDownloadProgressEventArgs(WWW www, int totalCount, int currentIndex, string url)
		{
			Www = www;
			TotalCount = totalCount;
			CurrentIndex = currentIndex;
			Url = url;
		}
	}
}
