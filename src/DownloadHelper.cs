/*
 * Wraps a WebDownload client that saves one URL to a local path. It creates the target directory
 * first and reports failure as false.
 */
using System;
using System.Net;
using System.IO;
using System.ComponentModel;
using UnityEngine;

public class DownloadHelper {
	
	public delegate void OnFinished();
	public delegate void OnDownloadException(string filePath);
	
	public OnFinished OnComplete;
	public OnDownloadException OnLoadException;
	public DownloadProgressChangedEventHandler DownloadProgressChanged;
	public AsyncCompletedEventHandler DownloadFileCompleted;
	
	private WebDownload client = new WebDownload(1000);

	public DownloadHelper() {

	}

	public void Init() {
		// The handlers are added as their values at this moment, so assign DownloadProgressChanged
		// and DownloadFileCompleted before calling Init. A later reassignment is not seen.
		client.DownloadProgressChanged += DownloadProgressChanged;
		client.DownloadFileCompleted += DownloadFileCompleted;	
	}
	
	public bool LoadFile(string url, string path) {
		Debug.Log(string.Format("开始更新资源：[{0}][{1}]", url, path));
		if (!Directory.Exists(Path.GetDirectoryName(path))) {
			Directory.CreateDirectory(Path.GetDirectoryName(path));
		}
		
		bool result = true; 
		
		try {
			client.DownloadFile(url, path);
		} catch (Exception) {
			Debug.LogError(string.Format("[文件下载失败]: [{0}][{1}][{2}]", url, path, Path.GetDirectoryName(path)));
			result = false;
		}
		
		return result;
	}
}
