// Stand-in for Unity's engine: a download in the background, http through HttpClient (with its
// default proxy handling) and file:// from disk.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW {
		volatile bool done;
		long received, length;

		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1 : length > 0 ? (float)Interlocked.Read( ref received ) / length : 0; } }
		public AssetBundle assetBundle { get { return new AssetBundle( bytes ); } }

		public WWW( string url ) {
			Uri uri = new Uri( url );
			// A file URL is read right in the constructor and is done at once, where Unity's WWW
			// loads it in the background.
			if ( uri.IsFile ) {
				try {
					bytes = File.ReadAllBytes( uri.LocalPath );
				} catch ( Exception e ) {
					error = e.Message;
				}
				done = true;
			} else {
				Task.Run( () => Fetch( uri ) );
			}
		}

		async Task Fetch( Uri uri ) {
			try {
				using ( HttpClient client = new HttpClient() )
				using ( HttpResponseMessage response = await client.GetAsync( uri, HttpCompletionOption.ResponseHeadersRead ) ) {
					if ( response.IsSuccessStatusCode ) {
						length = response.Content.Headers.ContentLength ?? 0;
						MemoryStream data = new MemoryStream();
						Stream stream = await response.Content.ReadAsStreamAsync();
						byte[] buffer = new byte[8192];
						int read;
						while ( ( read = await stream.ReadAsync( buffer, 0, buffer.Length ) ) > 0 ) {
							data.Write( buffer, 0, read );
							Interlocked.Add( ref received, read );
						}
						bytes = data.ToArray();
					} else {
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			} catch ( Exception e ) {
				error = e.Message;
			}
			done = true;
		}
	}
}
