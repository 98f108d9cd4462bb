// Stand-in for Unity's UnityEngine.WWW: sends the request to the in-process game-server stand-in (no real network); the answer is done on the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		readonly Services.GameServer.Response response;
		readonly int startFrame;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			startFrame = Time.frameCount;
			List<KeyValuePair<string, string>> fields = form != null ? form.fields : null;
			response = Services.GameServer.Request(form != null ? "POST" : "GET", url, fields);
		}

		public string url { get; private set; }

		public bool isDone { get { return Time.frameCount > startFrame; } }

		public override bool keepWaiting { get { return !isDone; } }

		public string error { get { return response.Error; } }

		public string text { get { return response.Error != null ? "" : response.Text ?? ""; } }

		// Like Unity: data that is not an image (or an error) gives a small 8x8 placeholder texture.
		public Texture2D texture
		{
			get
			{
				if (response.Error == null && response.ImageWidth > 0)
				{
					return new Texture2D(response.ImageWidth, response.ImageHeight);
				}
				return new Texture2D(8, 8);
			}
		}
	}
}
