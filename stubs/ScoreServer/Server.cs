// Stand-in for the game's online high score server, which HSController talks to: scores.php keeps
// a score whose hash is the MD5 of name + score + the secret key, display.php lists the best ten.
// Scores are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace ScoreServer
{
	public static class Server
	{
		public static void Main(string[] args)
		{
			string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8085/";
			Start(prefix, args.Length > 1 ? args[1] : "SECRET_KEY_PLACEHOLDER");
			Console.WriteLine("Score server on " + prefix);
			Thread.Sleep(Timeout.Infinite);
		}

		// Serves on a background thread until the listener is stopped.
		public static HttpListener Start(string prefix, string secretKey)
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			List<KeyValuePair<string, int>> scores = new List<KeyValuePair<string, int>>();
			new Thread(() => Serve(listener, secretKey, scores)) { IsBackground = true }.Start();
			return listener;
		}

		static void Serve(HttpListener listener, string secretKey, List<KeyValuePair<string, int>> scores)
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				string path = context.Request.Url.AbsolutePath, name = context.Request.QueryString["name"];
				string score = context.Request.QueryString["score"], body = "";
				int value;
				if (path.EndsWith("/scores.php"))
				{
					string hash = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(name + score + secretKey)));
					if (name != null && int.TryParse(score, out value) && hash == context.Request.QueryString["hash"])
						scores.Add(new KeyValuePair<string, int>(name, value));
					else
						context.Response.StatusCode = 400;
				}
				else if (path.EndsWith("/display.php"))
				{
					foreach (KeyValuePair<string, int> best in scores.OrderByDescending(s => s.Value).Take(10))
						body += best.Key + " " + best.Value + "\n";
				}
				else
					context.Response.StatusCode = 404;
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}
	}
}
