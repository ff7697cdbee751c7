/*
 * Extends WebClient so each request it creates gets a timeout in milliseconds, 60000 unless the
 * constructor is given another value.
 */
using System;
using System.Net;

public class WebDownload : WebClient
{
	public WebDownload() : this(60000)
	{
	}

	public WebDownload(int timeout)
	{
		this.Timeout = timeout;
	}

	public int Timeout
	{
		get;
		set;
	}

	protected override WebRequest GetWebRequest(Uri address)
	{
		WebRequest result = base.GetWebRequest(address);
		if (result != null)
		{
			result.Timeout = this.Timeout;
		}
		return result;
	}
}
