// Stand-in for Unity's WWW and WWWForm: the request is made in the constructor, over real HTTP (a GET, or a
// POST of the form as a url-encoded form); text is the body, error null or what went wrong; it never throws.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW
	{
		static HttpClient client = new HttpClient ();
		public string text = "";
		public string error;

		public WWW (string url) : this (url, null)
		{
		}

		public WWW (string url, WWWForm form)
		{
			try {
				HttpResponseMessage response = form == null ? client.GetAsync (url).Result : client.PostAsync (url, new FormUrlEncodedContent (form.fields)).Result;
				text = response.Content.ReadAsStringAsync ().Result;
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) {
				error = e.Message;
			}
		}
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();

		public void AddField (string fieldName, string value)
		{
			fields.Add (new KeyValuePair<string, string> (fieldName, value));
		}
	}
}
