// Stand-in for the game's web servers (game-api.example: rank, coupon, promotion, purchase, receipt; api.example: content boards), answered in-process for WWW.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace Services
{
	public static class GameServer
	{
		public class Response
		{
			public string Text;
			public string Error;
			public int ImageWidth;
			public int ImageHeight;
		}

		// The coupon codes the coupon server accepts, with the keys each one gives (once per user).
		public static readonly Dictionary<string, int> Coupons = new Dictionary<string, int>
		{
			{ "EXITHERO", 10 },
			{ "FREEKEY5", 5 },
			{ "RESCUE30", 30 },
		};

		class RankEntry
		{
			public string Uuid;
			public string Nickname;
			public string Country;
			public float Score;
			public int Seq;
		}

		class Post
		{
			public int Seq;
			public string Title;
			public string Image;
			public string Date;
		}

		class PurchaseRequest
		{
			public string ClientId;
			public string AccountId;
			public string ItemName;
			public string ItemPrice;
			public string Currency;
			public string Platform;
		}

		class Promotion
		{
			public string Code;
			public string PackageName;
		}

		static readonly Promotion[] promotions =
		{
			new Promotion { Code = "CP001", PackageName = "com.example.zombierun" },
			new Promotion { Code = "CP002", PackageName = "com.example.towerjump" },
		};

		static readonly Dictionary<int, List<RankEntry>> ranks = new Dictionary<int, List<RankEntry>>();
		static readonly HashSet<string> redeemed = new HashSet<string>();
		static readonly Dictionary<string, int> promotionCount = new Dictionary<string, int>();
		static readonly Dictionary<string, List<Post>> boards = new Dictionary<string, List<Post>>();
		static readonly Dictionary<string, PurchaseRequest> purchaseRequests = new Dictionary<string, PurchaseRequest>();
		static readonly Dictionary<string, string> validatedReceipts = new Dictionary<string, string>();   // purchase token -> unique_id
		static int seq;

		static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		static GameServer()
		{
			Reset();
		}

		// Forgets every record, redeemed coupon, purchase request and receipt; the boards hold their first posts again.
		public static void Reset()
		{
			ranks.Clear();
			redeemed.Clear();
			promotionCount.Clear();
			purchaseRequests.Clear();
			validatedReceipts.Clear();
			boards.Clear();
			seq = 0;
			AddPost("YOUR_EVENT_BOARD_CODE", "Double keys weekend", true);
			AddPost("YOUR_NOTICE_BOARD_CODE", "Welcome to Exit Hero", false);
			AddPost("YOUR_NOTICE_BOARD_CODE", "New heroes in the gacha", false);
			AddPost("YOUR_NOTICE_BOARD_CODE", "Server maintenance done", false);
			AddPost("YOUR_NOTICE_BOARD_CODE", "World ranking opened", false);
		}

		static void AddPost(string board, string title, bool withImage)
		{
			if (!boards.ContainsKey(board))
			{
				boards[board] = new List<Post>();
			}
			seq++;
			boards[board].Add(new Post
			{
				Seq = seq,
				Title = title,
				Image = withImage ? "https://api.example/v2/content/image/" + seq + ".png" : "",
				Date = new DateTime(2018, 1, 1).AddDays(seq).ToString("yyyy-MM-dd"),
			});
		}

		public static Response Request(string method, string url, List<KeyValuePair<string, string>> form)
		{
			Uri uri;
			if (url == null || !Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
			{
				ServiceLog.Write("[server] " + method + " " + url + " -> malformed URL");
				return new Response { Error = "<url> malformed" };
			}

			Dictionary<string, string> args = ParseQuery(uri.Query);
			if (form != null)
			{
				foreach (KeyValuePair<string, string> field in form)
				{
					args[field.Key] = field.Value;
				}
			}

			string line = "[server] " + method + " " + uri.AbsolutePath + Describe(args);

			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				ServiceLog.Write(line + " -> no network");
				return new Response { Error = "Cannot resolve destination host" };
			}

			Response response;
			string note;
			try
			{
				response = Route(method, uri.AbsolutePath, args, out note);
			}
			catch (BadRequest e)
			{
				response = new Response { Error = "400 Bad Request" };
				note = e.Message;
			}

			if (response.Error != null)
			{
				ServiceLog.Write(line + " -> " + response.Error + " (" + note + ")");
			}
			else
			{
				ServiceLog.Write(line + " -> 200 " + note);
			}
			return response;
		}

		class BadRequest : Exception
		{
			public BadRequest(string message) : base(message)
			{
			}
		}

		static Response Route(string method, string path, Dictionary<string, string> args, out string note)
		{
			note = "";
			switch (method + " " + path)
			{
				case "POST /v4/rank/nomember_record": return RankRecord(args, out note);
				case "GET /v4/rank/nomember_info": return RankInfo(args, out note);
				case "POST /v3/coupon/check": return CouponCheck(args, out note);
				case "GET /v4/promotion/request": return PromotionRequest(args, out note);
				case "POST /v3/purchase/request": return PurchaseRequestCall(args, out note);
				case "POST /v3/purchase/androidReceiptValidator": return AndroidReceipt(args, out note);
				case "GET /v2/content": return Content(args, out note);
			}

			if (method == "GET" && path.StartsWith("/v4/promotion/image/"))
			{
				string name = path.Substring("/v4/promotion/image/".Length);
				foreach (Promotion p in promotions)
				{
					if (name == p.Code + "_HORIZONTAL.png") { note = "image 960x540"; return new Response { Text = "", ImageWidth = 960, ImageHeight = 540 }; }
					if (name == p.Code + "_VERTICAL.png") { note = "image 540x960"; return new Response { Text = "", ImageWidth = 540, ImageHeight = 960 }; }
				}
			}
			if (method == "GET" && path.StartsWith("/v2/content/image/"))
			{
				string name = path.Substring("/v2/content/image/".Length);
				foreach (List<Post> posts in boards.Values)
				{
					foreach (Post post in posts)
					{
						if (post.Image != "" && name == post.Seq + ".png") { note = "image 600x300"; return new Response { Text = "", ImageWidth = 600, ImageHeight = 300 }; }
					}
				}
			}
			note = "no such path";
			return new Response { Error = "404 Not Found" };
		}

		// POST /v4/rank/nomember_record: key, table, uuid, nickname, country, record, limit, hash, order.
		static Response RankRecord(Dictionary<string, string> args, out string note)
		{
			Need(args, "key", "hash", "nickname", "country");
			int table = Int(args, "table", 1);
			string uuid = NonEmpty(args, "uuid");
			float record = Float(args, "record");
			int limit = Int(args, "limit", 1);
			bool asc = Ascending(args);

			List<RankEntry> list = Table(table);
			RankEntry mine = list.FirstOrDefault(e => e.Uuid == uuid);
			if (mine == null)
			{
				mine = new RankEntry { Uuid = uuid, Score = record, Seq = ++seq };
				list.Add(mine);
			}
			else if (asc ? record < mine.Score : record > mine.Score)
			{
				mine.Score = record;
				mine.Seq = ++seq;
			}
			mine.Nickname = args["nickname"];
			mine.Country = args["country"];

			List<RankEntry> sorted = Sorted(list, asc);
			int myRank = sorted.IndexOf(mine) + 1;
			note = "floor " + table + ": rank " + myRank + " of " + sorted.Count + ", best " + Num(mine.Score);
			return Json(new
			{
				my = new { rank = myRank, nickname = mine.Nickname, country = mine.Country, score = mine.Score },
				ranking = Top(sorted, limit, uuid),
			});
		}

		// GET /v4/rank/nomember_info?key&table&uuid&limit&order: the top entries of one floor.
		static Response RankInfo(Dictionary<string, string> args, out string note)
		{
			Need(args, "key", "uuid");
			int table = Int(args, "table", 1);
			int limit = Int(args, "limit", 1);
			bool asc = Ascending(args);
			List<RankEntry> sorted = Sorted(Table(table), asc);
			note = "floor " + table + ": " + Math.Min(limit, sorted.Count) + " of " + sorted.Count;
			return Json(Top(sorted, limit, args["uuid"]));
		}

		static List<RankEntry> Table(int table)
		{
			if (!ranks.ContainsKey(table))
			{
				ranks[table] = new List<RankEntry>();
			}
			return ranks[table];
		}

		static List<RankEntry> Sorted(List<RankEntry> list, bool asc)
		{
			return (asc ? list.OrderBy(e => e.Score) : list.OrderByDescending(e => e.Score)).ThenBy(e => e.Seq).ToList();
		}

		static List<object> Top(List<RankEntry> sorted, int limit, string uuid)
		{
			List<object> top = new List<object>();
			for (int i = 0; i < sorted.Count && i < limit; i++)
			{
				RankEntry e = sorted[i];
				top.Add(new { rank = i + 1, nickname = e.Nickname, country = e.Country, score = e.Score, user_type = e.Uuid == uuid ? "me" : "other" });
			}
			return top;
		}

		static bool Ascending(Dictionary<string, string> args)
		{
			string order;
			if (!args.TryGetValue("order", out order))
			{
				return true;
			}
			if (order.ToUpperInvariant() == "ASC") return true;
			if (order.ToUpperInvariant() == "DESC") return false;
			throw new BadRequest("order must be ASC or DESC");
		}

		// POST /v3/coupon/check: coupon (the code), and uuid or client_id for the user.
		static Response CouponCheck(Dictionary<string, string> args, out string note)
		{
			string coupon = NonEmpty(args, "coupon").Trim().ToUpperInvariant();
			string user;
			if (!args.TryGetValue("uuid", out user) || user == "")
			{
				args.TryGetValue("client_id", out user);
			}
			int keys;
			if (!Coupons.TryGetValue(coupon, out keys))
			{
				note = "unknown coupon " + coupon;
				return Json(new { status = "fail", coupon = coupon, reward_key = 0, message = "Invalid coupon code." });
			}
			if (!redeemed.Add(coupon + "|" + user))
			{
				note = "coupon " + coupon + " already used by " + user;
				return Json(new { status = "fail", coupon = coupon, reward_key = 0, message = "This coupon has already been used." });
			}
			note = "coupon " + coupon + " gives " + keys + " keys";
			return Json(new { status = "success", coupon = coupon, reward_key = keys, message = "Coupon accepted." });
		}

		// GET /v4/promotion/request?client_id&platform&orientation&language: the next game this client has not been shown, in turn.
		static Response PromotionRequest(Dictionary<string, string> args, out string note)
		{
			Need(args, "client_id", "language");
			string platform = OneOf(args, "platform", "ANDROID", "IOS");
			string orientation = OneOf(args, "orientation", "HORIZONTAL", "VERTICAL");
			string client = args["client_id"];
			int count;
			promotionCount.TryGetValue(client, out count);
			promotionCount[client] = count + 1;
			Promotion p = promotions[count % promotions.Length];
			string storeUrl = platform == "ANDROID" ? "https://play.google.com/store/apps/details?id=" + p.PackageName : "https://itunes.apple.com/app/" + p.PackageName;
			note = "promotes " + p.Code + " " + p.PackageName;
			return Json(new { code = p.Code, package_name = p.PackageName, image = "https://game-api.example/v4/promotion/image/" + p.Code + "_" + orientation + ".png", url = storeUrl });
		}

		// GET /v2/content?key&code&order&limit: the newest (LATEST) or oldest (OLDEST) posts of an event or notice board.
		static Response Content(Dictionary<string, string> args, out string note)
		{
			Need(args, "key");
			string code = NonEmpty(args, "code");
			string order = OneOf(args, "order", "LATEST", "OLDEST");
			int limit = Int(args, "limit", 1);
			List<Post> posts;
			if (!boards.TryGetValue(code, out posts))
			{
				throw new BadRequest("no board " + code);
			}
			IEnumerable<Post> ordered = order == "LATEST" ? posts.OrderByDescending(p => p.Seq) : posts.OrderBy(p => p.Seq);
			List<object> list = new List<object>();
			foreach (Post p in ordered.Take(limit))
			{
				list.Add(new { seq = p.Seq, title = p.Title, url = "https://api.example/v2/content/view?code=" + code + "&seq=" + p.Seq, image = p.Image, date = p.Date });
			}
			note = code + ": " + list.Count + " of " + posts.Count + " posts";
			return Json(list);
		}

		// POST /v3/purchase/request: client_id, account_id, account_name, item_name, item_price, item_currency, platform.
		static Response PurchaseRequestCall(Dictionary<string, string> args, out string note)
		{
			Need(args, "client_id", "account_id", "account_name");
			PurchaseRequest r = new PurchaseRequest
			{
				ClientId = args["client_id"],
				AccountId = args["account_id"],
				ItemName = NonEmpty(args, "item_name"),
				ItemPrice = NonEmpty(args, "item_price"),
				Currency = NonEmpty(args, "item_currency"),
				Platform = OneOf(args, "platform", "ANDROID", "IOS"),
			};
			string uniqueId = "PR" + (++seq).ToString("D6");
			purchaseRequests[uniqueId] = r;
			note = "request " + uniqueId + " for " + r.ItemName;
			return Json(new { status = "success", unique_id = uniqueId, item_name = r.ItemName, item_price = r.ItemPrice, message = "Purchase request accepted." });
		}

		// POST /v3/purchase/androidReceiptValidator: client_id, unique_id, purchase_token, package_name, product_id.
		static Response AndroidReceipt(Dictionary<string, string> args, out string note)
		{
			Need(args, "client_id");
			string uniqueId = NonEmpty(args, "unique_id");
			string token = NonEmpty(args, "purchase_token");
			string package = NonEmpty(args, "package_name");
			string product = NonEmpty(args, "product_id");

			string fail = null;
			Stores.StoreStandIn.Purchase paid = Stores.StoreStandIn.FindPurchase(token);
			if (!purchaseRequests.ContainsKey(uniqueId))
			{
				fail = "Unknown purchase request.";
			}
			else if (paid == null || paid.ProductId != product || paid.PackageName != package)
			{
				fail = "Invalid receipt.";
			}
			else if (validatedReceipts.ContainsKey(token))
			{
				fail = "Receipt already used.";
			}
			if (fail != null)
			{
				note = product + ": " + fail;
				return Json(new { status = "fail", unique_id = uniqueId, product_id = product, message = fail });
			}
			validatedReceipts[token] = uniqueId;
			note = product + " valid for " + uniqueId;
			return Json(new { status = "success", unique_id = uniqueId, product_id = product, order_id = paid.OrderId, message = "Receipt is valid." });
		}

		static Response Json(object value)
		{
			return new Response { Text = JsonSerializer.Serialize(value, json) };
		}

		static void Need(Dictionary<string, string> args, params string[] names)
		{
			foreach (string name in names)
			{
				if (!args.ContainsKey(name))
				{
					throw new BadRequest("missing " + name);
				}
			}
		}

		static string NonEmpty(Dictionary<string, string> args, string name)
		{
			Need(args, name);
			if (args[name].Trim() == "")
			{
				throw new BadRequest("empty " + name);
			}
			return args[name];
		}

		static string OneOf(Dictionary<string, string> args, string name, params string[] allowed)
		{
			string value = NonEmpty(args, name).ToUpperInvariant();
			if (Array.IndexOf(allowed, value) < 0)
			{
				throw new BadRequest(name + " must be " + string.Join(" or ", allowed));
			}
			return value;
		}

		static int Int(Dictionary<string, string> args, string name, int min)
		{
			int value;
			if (!int.TryParse(NonEmpty(args, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) || value < min)
			{
				throw new BadRequest(name + " must be a whole number of at least " + min);
			}
			return value;
		}

		static float Float(Dictionary<string, string> args, string name)
		{
			float value;
			string text = NonEmpty(args, name);
			if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) || value <= 0 || float.IsInfinity(value))
			{
				throw new BadRequest(name + " must be a positive number");
			}
			return value;
		}

		static string Num(float value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}

		static Dictionary<string, string> ParseQuery(string query)
		{
			Dictionary<string, string> args = new Dictionary<string, string>();
			foreach (string pair in query.TrimStart('?').Split('&'))
			{
				if (pair == "")
				{
					continue;
				}
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq);
				string value = eq < 0 ? "" : pair.Substring(eq + 1);
				args[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
			}
			return args;
		}

		static string Describe(Dictionary<string, string> args)
		{
			string text = "";
			foreach (KeyValuePair<string, string> a in args)
			{
				string value = a.Value.Length > 24 ? a.Value.Substring(0, 21) + "..." : a.Value;
				text += " " + a.Key + "=" + value;
			}
			return text;
		}
	}
}
