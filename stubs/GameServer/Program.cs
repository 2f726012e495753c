// Stand-in for the studio's web server: answers the backend queries (net, check, load, save, top, position) posted to the
// address InternetConnection uses and the voucher check posted by UIRootIntro; players and scores live in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

string env = Environment.GetEnvironmentVariable("GAME_SERVER");
int port = args.Length > 0 ? int.Parse(args[0]) : string.IsNullOrEmpty(env) ? 8089 : new Uri(env).Port;
string dataPath = Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "gameserver.json");
string voucherPath = Environment.GetEnvironmentVariable("GAME_SERVER_VOUCHERS") ?? Path.Combine(AppContext.BaseDirectory, "vouchers.txt");
// The client posts Utils.MD5 (lower-case hex) of this same string, as InternetConnection does.
string crypto = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes("SERVER_SECRET_PLACEHOLDER")));
Data data = File.Exists(dataPath) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(dataPath)) : new Data();

var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"Game server on http://127.0.0.1:{port}/ (data {Path.GetFullPath(dataPath)}, vouchers {voucherPath})");
while (true)
{
	HttpListenerContext ctx = listener.GetContext();
	Dictionary<string, string> form = ReadForm(ctx.Request);
	string path = ctx.Request.Url.AbsolutePath;
	int status = 200;
	string body;
	try
	{
		if (path.EndsWith("/ajax/voucher.php")) body = Voucher(form.GetValueOrDefault("code", ""));
		else if (!path.EndsWith("/")) (status, body) = (404, "not found");
		else if (form.GetValueOrDefault("crypto") != crypto) (status, body) = (403, "bad crypto");
		else body = Query(form, ctx.Response);
	}
	catch (Exception e) { (status, body) = (400, e.Message); }
	Console.WriteLine($"{ctx.Request.HttpMethod} {ctx.Request.RawUrl} " +
		string.Join(" ", form.Where(f => f.Key != "crypto" && f.Key != "save").Select(f => f.Key + "=" + f.Value)) + $" -> {status}");
	byte[] bytes = Encoding.UTF8.GetBytes(body);
	ctx.Response.StatusCode = status;
	ctx.Response.ContentType = "text/plain; charset=utf-8";
	ctx.Response.OutputStream.Write(bytes);
	ctx.Response.Close();
}

string Query(Dictionary<string, string> f, HttpListenerResponse res)
{
	string id = f.GetValueOrDefault("social_id");
	switch (f["query"])
	{
		case "net":
			res.AddHeader("CRYPTO", crypto);
			return "";
		case "check":
			return data.Players.ContainsKey(id) ? "1" : "0";
		case "load":
			return data.Players[id].Save;
		case "save":
			int score = int.Parse(f["score"]);
			Dictionary<string, int> scores = Scores(f["level"]);
			data.Players[id] = new Player { Name = f["name"], Email = f["email"], Save = f["save"] };
			if (!scores.TryGetValue(id, out int best) || score > best) scores[id] = score;
			File.WriteAllText(dataPath, JsonSerializer.Serialize(data));
			return scores[id].ToString();
		case "top":
			return string.Join("\n", Scores(f["level"]).OrderByDescending(s => s.Value).Take(int.Parse(f["count"]))
				.Select(s => data.Players[s.Key].Name + "|" + s.Value));
		case "position":
			int mine = int.Parse(f["score"]);
			return (Scores(f["level"]).Values.Count(s => s > mine) + 1) + "|" + mine;
		default:
			throw new ArgumentException("unknown query " + f["query"]);
	}
}

Dictionary<string, int> Scores(string level) => data.Scores.TryGetValue(level, out var s) ? s : data.Scores[level] = new Dictionary<string, int>();

string Voucher(string code)
{
	code = code.Trim();
	bool listed = code != "" && File.ReadAllLines(voucherPath).Where(l => !l.StartsWith("#"))
		.Any(l => l.Trim().Equals(code, StringComparison.OrdinalIgnoreCase));
	return listed ? "Voucher accepted: " + code : "Unknown voucher: " + code;
}

// Reads the posted fields, url-encoded (as WWWForm sends text fields) or multipart.
static Dictionary<string, string> ReadForm(HttpListenerRequest req)
{
	string text = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
	var form = new Dictionary<string, string>();
	if (req.ContentType != null && req.ContentType.StartsWith("multipart/"))
	{
		foreach (string part in text.Split("--" + req.ContentType.Split("boundary=")[1].Trim('"')))
		{
			int start = part.IndexOf("\r\n\r\n");
			Match name = Regex.Match(part, "name=\"([^\"]*)\"");
			if (start > 0 && name.Success) form[name.Groups[1].Value] = part[(start + 4)..^2];
		}
		return form;
	}
	foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
	{
		int eq = pair.IndexOf('=');
		form[WebUtility.UrlDecode(eq < 0 ? pair : pair[..eq])] = eq < 0 ? "" : WebUtility.UrlDecode(pair[(eq + 1)..]);
	}
	return form;
}

class Data
{
	public Dictionary<string, Player> Players { get; set; } = new Dictionary<string, Player>();
	public Dictionary<string, Dictionary<string, int>> Scores { get; set; } = new Dictionary<string, Dictionary<string, int>>();
}

class Player
{
	public string Name { get; set; }
	public string Email { get; set; }
	public string Save { get; set; }
}
