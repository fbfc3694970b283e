// Stand-in for the cloud fax service that the SDK's REST calls reach (SELVILOR.SDK.Fax and the Mgt raw classes).
// Start: `mono FaxApi.exe <port>`; it listens on http://127.0.0.1:<port>/ only and answers POST /REST/{method}/{encoding}
// (multipart form posts) with {"Success":..,"ErrorString":..,"InfoString":..,"Result":..}, and GET /Download/{token} with
// the fax file a download token names. Every reply is computed from the in-memory State (seeded from data.json beside the
// exe) and the request: writes change the state, reads return it.
//
// Adding a family of methods: write a new file holding `partial class Service` with methods named exactly like the REST
// method and shaped `object Method(Request r)` (e.g. FaxManagement_GetFaxList, AuthenticateWithToken). They are found by reflection at
// start-up; nothing here needs to change. Return the Result (an SDK wire DTO where one exists); throw Fail for a
// Success false reply. SignIn(r) checks the posted credentials and answers the signed-in Login; r[key], r.Guid(key),
// r.List(name) and r.Files read the post. Data the new methods keep goes in a `partial class State` of their own file
// (filled from data.json by name like the rest); recorded faxes are in St.Faxes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace FaxApi
{
	/// <summary>A refused request: answered with Success false and this message.</summary>
	class Fail : Exception
	{
		public Fail(string message) : base(message) { }
	}

	partial class Service
	{
		static readonly Dictionary<string, MethodInfo> Handlers = typeof(Service)
			.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
			.Where(m => m.ReturnType == typeof(object) && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(Request))
			.ToDictionary(m => m.Name, StringComparer.OrdinalIgnoreCase);

		readonly State St;

		Service(State state) { St = state; }

		static void Main(string[] args)
		{
			var service = new Service(JsonConvert.DeserializeObject<State>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"))));
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
			listener.Start();
			Console.WriteLine("FaxApi listening on http://127.0.0.1:" + args[0] + "/");
			while (true)
				service.Answer(listener.GetContext());
		}

		/// <summary>
		/// The login whose credentials the request carries: an API key, a session token (from Fax_Authenticate) as
		/// Username, or Username and Password. With a ProductId the login must have a right (ACL) to that product.
		/// </summary>
		Login SignIn(Request r)
		{
			Login login;
			if (r["ApiKey"] != null)
				login = St.Logins.FirstOrDefault(l => l.ApiKeys.Any(k => k.Secret == r["ApiKey"])) ?? throw new Fail("Unknown API key.");
			else if (r["Username"] == null || !St.Sessions.TryGetValue(r["Username"], out login))
			{
				login = ByUserName(r["Username"]);
				if (login.Info.PassWord != r["Password"])
					throw new Fail("Wrong password.");
			}
			Guid? productId = r.Guid("ProductId");
			if (productId != null)
				Right(login, productId.Value);
			return login;
		}

		/// <summary>User names match without regard to case.</summary>
		static bool Named(Login login, string userName) => string.Equals(login.Info.UserName, userName, StringComparison.OrdinalIgnoreCase);

		Login ByUserName(string userName) => St.Logins.FirstOrDefault(l => Named(l, userName)) ?? throw new Fail("Unknown user: " + userName);

		static void Right(Login login, Guid productId)
		{
			if (!login.HasRight(productId))
				throw new Fail("The login has no right to product " + productId + ".");
		}

		void Answer(HttpListenerContext c)
		{
			// Path: /REST/{method}/{encoding}; replies are always JSON.
			string[] path = c.Request.Url.AbsolutePath.Trim('/').Split('/');
			if (c.Request.HttpMethod == "GET" && path.Length == 2 && path[0] == "Download")
			{
				Download(c, path[1]);
				return;
			}
			string method = path.Length == 3 && path[0] == "REST" ? path[1] : c.Request.Url.AbsolutePath;
			object reply;
			try
			{
				if (!Handlers.TryGetValue(method, out MethodInfo handler))
					throw new Fail("Unknown method: " + method);
				object result;
				try { result = handler.Invoke(this, new object[] { new Request(c.Request) { Context = c } }); }
				catch (TargetInvocationException e) { throw e.InnerException; }
				reply = new { Success = true, ErrorString = (string)null, InfoString = (string)null, Result = result };
			}
			catch (Exception e)
			{
				// No Result, like the SDK's own failure replies: a null Result would not read into a bool or other value type.
				reply = new { Success = false, ErrorString = e.Message, InfoString = e is Fail ? null : e.GetType().Name };
			}
			string json = JsonConvert.SerializeObject(reply);
			Console.WriteLine(method + ": " + (json.Length > 200 ? json.Substring(0, 200) + "..." : json));
			byte[] body = Encoding.UTF8.GetBytes(json);
			c.Response.ContentType = "application/json; charset=utf-8";
			c.Response.OutputStream.Write(body, 0, body.Length);
			c.Response.Close();
		}
	}

	/// <summary>A posted file part: its form field name, file name and bytes.</summary>
	class FilePart
	{
		public string Name, Filename;
		public byte[] Contents;
	}

	/// <summary>The post keys and file parts of one multipart/form-data request.</summary>
	class Request
	{
		readonly Dictionary<string, string> keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		public readonly List<FilePart> Files = new List<FilePart>();
		/// <summary>The exchange itself, for what a method reads or sets beyond the post (cookies).</summary>
		public HttpListenerContext Context;

		public Request(HttpListenerRequest req)
		{
			var ms = new MemoryStream();
			req.InputStream.CopyTo(ms);
			string ct = req.ContentType ?? "";
			int b = ct.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
			if (b < 0)
				return;
			// Latin-1 maps each byte to one char, so file bytes survive the string split unchanged.
			var latin1 = Encoding.GetEncoding("ISO-8859-1");
			string body = latin1.GetString(ms.ToArray());
			foreach (string part in body.Split(new[] { "--" + ct.Substring(b + 9).Trim('"') }, StringSplitOptions.None))
			{
				int head = part.IndexOf("\r\n\r\n");
				if (head < 0)
					continue;
				string headers = part.Substring(0, head), value = part.Substring(head + 4);
				if (value.EndsWith("\r\n"))
					value = value.Substring(0, value.Length - 2);
				string name = Param(headers, "name"), filename = Param(headers, "filename");
				if (filename != null)
					Files.Add(new FilePart { Name = name, Filename = Encoding.UTF8.GetString(latin1.GetBytes(filename)), Contents = latin1.GetBytes(value) });
				else if (name != null)
					keys[name] = Encoding.UTF8.GetString(latin1.GetBytes(value));
			}
		}

		static string Param(string headers, string param)
		{
			Match m = Regex.Match(headers, "[;\\s]" + param + "=\"?([^\";\r\n]*)", RegexOptions.IgnoreCase);
			return m.Success ? m.Groups[1].Value : null;
		}

		public string this[string key] => keys.TryGetValue(key, out string v) ? v : null;

		public Guid? Guid(string key) => string.IsNullOrEmpty(this[key]) ? (Guid?)null : System.Guid.Parse(this[key]);

		/// <summary>An AddParameterList list: keys name0, name1, ... (Guid/string items as text).</summary>
		public List<string> List(string name)
		{
			var items = new List<string>();
			for (int i = 0; this[name + i] != null; i++)
				items.Add(this[name + i]);
			return items;
		}

		/// <summary>An AddParameterList list of JSON items.</summary>
		public List<T> List<T>(string name) => List(name).Select(JsonConvert.DeserializeObject<T>).ToList();
	}
}
