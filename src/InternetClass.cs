/*
 * Checks network reachability with a blocking HTTP request that has a five-second timeout and
 * reads at most the first 80 characters of the reply.
 */
using UnityEngine;

using System.Net;
using System.IO;
using DG.Tweening;


public class InternetClass : MonoBehaviour
{

	void Start ()
	{
	}
	
	void Update ()
	{

	}

	public static bool hasConnection ()
	{
		string HtmlText = GetHtmlFromUri ("http://google.com");
		// Only an empty result means no connection; any text returns true.
		if (HtmlText == string.Empty) {
			return false;
		} else if (!HtmlText.Contains ("google.com")) {
			return true;
		}
		return true;
	}

	public static string GetHtmlFromUri (string resource)
	{
		string html = string.Empty;
		HttpWebRequest req = (HttpWebRequest)WebRequest.Create (resource);
		req.Timeout = 5000;


		try {
			using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse()) {


				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess) {
					using (StreamReader reader = new StreamReader (resp.GetResponseStream())) {
						//We are limiting the array to 80 so we don't have
						//to parse the entire html document
						char[] cs = new char[80];
						// A short read leaves the unfilled slots as '\0', and these are still
						// appended, so the result still has 80 characters.
						reader.Read (cs, 0, cs.Length);
						foreach (char ch in cs) {
							html += ch;
						}
					}
				}
			}
		} catch (WebException ex) {

			// A timeout falls through to return the still-empty html, so it also reads as no
			// connection.
			if (ex.Status == WebExceptionStatus.Timeout) {


			} else {
				return string.Empty;
			}
		}
		return html;
	}

}
