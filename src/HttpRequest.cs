using System.Net.Http;
using System.Net.Http.Headers;
using UnityEngine;

/// <summary>
/// An HTTP call to the game's gate server (the payment relay): data is posted as a form body to
/// http://host:port/cmd. It returns at once; the answer, or the failure, is written to the log.
/// </summary>
public class HttpRequest
{
	public enum RequestType
	{
		test = 0,
	}

	private static readonly HttpClient client = new HttpClient();

	public static void httpRequest(string host, int port, string cmd, byte[] data, RequestType type)
	{
		string url = "http://" + host + ":" + port + "/" + cmd;
		ByteArrayContent body = new ByteArrayContent(data);
		body.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
		client.PostAsync(url, body).ContinueWith(t =>
		{
			if (t.IsFaulted)
			{
				Debug.LogError("HttpRequest " + type + " " + url + " failed: " + t.Exception.GetBaseException().Message);
			}
			else if (t.IsCanceled)
			{
				Debug.LogError("HttpRequest " + type + " " + url + " timed out");
			}
			else
			{
				Debug.Log("HttpRequest " + type + " " + url + ": " + (int)t.Result.StatusCode);
			}
		});
	}
}
