// Stand-in for the web player's scores.php, the server that keeps its high scores.
// dotnet run --project stubs/ScoresServer -- PORT FILE: listens on 127.0.0.1:PORT only. A GET answers the list
// kept in FILE (empty when there is none); a POST stores its form field writeNew in FILE when the field check
// is the MD5 of writeNew in hex, else answers an error status and keeps the old list.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

string file = args[1];
HttpListener listener = new HttpListener ();
listener.Prefixes.Add ("http://127.0.0.1:" + args[0] + "/");
listener.Start ();
Console.WriteLine ("listening on http://127.0.0.1:" + args[0]);
while (true) {
	HttpListenerContext context = listener.GetContext ();
	string answer = File.Exists (file) ? File.ReadAllText (file) : "";
	if (context.Request.HttpMethod == "POST") {
		var form = HttpUtility.ParseQueryString (new StreamReader (context.Request.InputStream).ReadToEnd ());
		string list = form["writeNew"] ?? "";
		if (form["check"] == Convert.ToHexStringLower (MD5.HashData (Encoding.UTF8.GetBytes (list)))) {
			File.WriteAllText (file, list);
			answer = "saved";
		}
		else {
			context.Response.StatusCode = 400;
			answer = "check failed";
		}
	}
	byte[] body = Encoding.UTF8.GetBytes (answer);
	context.Response.OutputStream.Write (body);
	context.Response.Close ();
}
