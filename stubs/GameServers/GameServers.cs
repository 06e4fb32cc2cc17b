// Stand-in for the game's web servers (update check, new-game notice, online scores), not those servers: it listens
// on this machine's loopback address only and answers the four paths that the game calls. Its settings:
// NEWEST_VERSION (default 1605, the installed one: no update), NEW_GAME_NOTICE (default 0: no notice), NEW_GAME_LINK.
using System;
using System.Net;
using System.Text;

public class GameServers
{
	public int newestVersion = int.Parse (Environment.GetEnvironmentVariable ("NEWEST_VERSION") ?? "1605");
	public int newGameNotice = int.Parse (Environment.GetEnvironmentVariable ("NEW_GAME_NOTICE") ?? "0");
	public string newGameLink = Environment.GetEnvironmentVariable ("NEW_GAME_LINK") ?? "";
	readonly HttpListener listener = new HttpListener ();

	public GameServers (int port)
	{
		listener.Prefixes.Add ("http://127.0.0.1:" + port + "/");
		listener.Start ();
		listener.BeginGetContext (answer, null);
	}

	public void Stop ()
	{
		listener.Close ();
	}

	void answer (IAsyncResult result)
	{
		HttpListenerContext context;
		try {
			context = listener.EndGetContext (result);
		} catch (Exception) {
			return;	// stopped
		}
		listener.BeginGetContext (answer, null);
		string body = "";
		switch (context.Request.Url.AbsolutePath) {
		case "/tmp/am3d_updateAvailable.php":
			body = newestVersion.ToString ();
			break;
		case "/tmp/am3d2_available/ios_available.php":
			body = newGameNotice.ToString ();
			break;
		case "/tmp/am3d2_available/ios_link.php":
			body = newGameLink;
			break;
		case "/assets/amwe_scores/receiveData.php":
			var query = context.Request.QueryString;
			Console.WriteLine ("score received: levelmode " + query["levelmode"] + ", username " + query["username"]
				+ ", score " + query["score"] + ", date " + query["date"]);
			body = "OK";
			break;
		default:
			context.Response.StatusCode = 404;
			break;
		}
		byte[] bytes = Encoding.UTF8.GetBytes (body);
		context.Response.OutputStream.Write (bytes, 0, bytes.Length);
		context.Response.Close ();
	}
}
