/*
 * Drives the download screen through the stub engine and checks what it shows and which level it
 * loads. Each test builds the screen on the fresh scene and data folder that SceneTest gives, then
 * advances engine time in quarter-second frames or runs real-time frames. Network tests serve
 * bundles from a loopback HttpListener set as HttpClient's default proxy and start RetrieveBundle
 * by reflection, past the genuine check that the stub always refuses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class DownloadTests : SceneTest {
	
	LoadAssetBundles screen;
	List<string> requested = new List<string>();
	
	public DownloadTests() {
		screen = Program.BuildDownloadScreen();
	}
	
	[Fact]
	public void WithEveryBundleDownloadedTheScreenGoesStraightToMainMenu() {
		// With the bundle at its listed size nothing is left to download, so within one second the
		// screen is expected to load MainMenu without showing its message.
		PlaceVoiceBundle();
		Advance( 1 );
		Assert.Equal( "MainMenu", Application.loadedLevelName );
		Assert.False( screen.TextMessage.gameObject.active );
	}
	
	[Fact]
	public void WithABundleMissingTheGenuineCheckRefusesAndRetryChecksAgainAndLaterGoesOn() {
		Advance( 1 );
		Assert.StartsWith( "Unauthorized user!", screen.TextMessage.text );
		Assert.True( Shown() );
		Program.Tap( screen.ButtonRetry );
		// Tap only queues the touch; the first frame makes it Input's touch, and by the end of the
		// second the retry is expected to have hidden the message, buttons and background.
		Host.Frame( 0 );
		Host.Frame( 0 );
		Assert.False( Shown() || screen.BackgroundMultiply.active || screen.ButtonLater.gameObject.active );
		Advance( 0.5f );
		Assert.True( Shown() );
		Program.Tap( screen.ButtonLater );
		Host.Frame( 0 );
		Host.Frame( 0 );
		Assert.Equal( "MainMenu", Application.loadedLevelName );
	}
	
	[Fact]
	public void RetrieveBundleSavesEachMissingBundleServedAtItsSizeThenLoadsMainMenu() {
		string data = Application.persistentDataPath;
		// The bundle had is listed at 3 bytes and already has them, so it is expected never to be
		// requested.
		File.WriteAllBytes( data + "/had.assetbundle", new byte[3] );
		using ( Serve( path => new byte[path.Contains( "short" ) ? 2 : 4] ) ) {
			Advance( 1 );
			Retrieve( new[] { "had", "new", "short" }, new long[] { 3, 4, 4 } );
			RunFrames( () => Application.loadedLevelName != null, 30 );
		}
		Assert.Equal( "MainMenu", Application.loadedLevelName );
		// Only the two missing bundles are fetched, in list order; short, served at 2 bytes
		// against a listed 4, is expected not to be saved, yet MainMenu still loads.
		Assert.Equal( new[] { "/assets/new.assetbundle", "/assets/short.assetbundle" }, requested );
		Assert.Equal( 4, new FileInfo( data + "/new.assetbundle" ).Length );
		Assert.False( File.Exists( data + "/short.assetbundle" ) );
		Assert.StartsWith( "Downloading short: ", screen.TextDownloading.text );
	}
	
	[Fact]
	public void AnErrorShowsTheConnectivityMessageAndLoadsNoLevel() {
		using ( Serve( path => null ) ) {
			Advance( 1 );
			Retrieve( Utils.assetBundleNames, Utils.assetBundleSizes );
			RunFrames( () => screen.TextMessage.text.StartsWith( "Internet" ), 30 );
		}
		Advance( 0.5f );
		Assert.StartsWith( "Internet connect", screen.TextMessage.text );
		Assert.True( Shown() );
		Assert.Null( Application.loadedLevelName );
	}
	
	[Fact]
	public void FiveSecondsWithNoProgressShowTheConnectivityMessageAndDropTheDownload() {
		ManualResetEventSlim stall = new ManualResetEventSlim();
		using ( Serve( path => { stall.Wait(); return new byte[Utils.assetBundleSizes[0]]; } ) ) {
			Advance( 1 );
			Retrieve( Utils.assetBundleNames, Utils.assetBundleSizes );
			// 4.75 s of quarter frames with no bytes received still shows the earlier message, and
			// the frame that reaches 5 s switches it.
			Advance( 4.75f );
			Assert.StartsWith( "Unauthorized user!", screen.TextMessage.text );
			Advance( 0.25f );
			Assert.StartsWith( "Internet connect", screen.TextMessage.text );
			Assert.True( Shown() );
			// Releasing the stall lets the response finish, yet over the next two real seconds no
			// level is expected to load, as the screen has dropped that download.
			stall.Set();
			RunFrames( () => Application.loadedLevelName != null, 2 );
		}
		Assert.Null( Application.loadedLevelName );
	}
	
	bool Shown() {
		return screen.TextMessage.gameObject.active && screen.ButtonRetry.gameObject.active;
	}
	
	// Starts RetrieveBundle as the genuine branch of TryToDownloadAssets does.
	void Retrieve( string[] names, long[] sizes ) {
		MethodInfo retrieveBundle = typeof(LoadAssetBundles).GetMethod( "RetrieveBundle", BindingFlags.Instance | BindingFlags.NonPublic );
		screen.StartCoroutine( (IEnumerator)retrieveBundle.Invoke( screen, new object[] { names, sizes } ) );
	}
	
	/// <summary>
	/// The real-time limit ends the run even if done never holds.
	/// </summary>
	static void RunFrames( Func<bool> done, double seconds ) {
		Stopwatch clock = Stopwatch.StartNew();
		Program.RunFrames( () => done() || clock.Elapsed.TotalSeconds > seconds );
	}
	
	// The asset server on loopback, reached through the proxy setting: a path's body, or 404 for null.
	HttpListener Serve( Func<string, byte[]> body ) {
		TcpListener free = new TcpListener( IPAddress.Loopback, 0 );
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		HttpListener server = new HttpListener();
		server.Prefixes.Add( "http://*:" + port + "/" );
		server.Start();
		// Each WWW download builds a new HttpClient, which sends its request to this listener as a
		// proxy.
		HttpClient.DefaultProxy = new WebProxy( "http://127.0.0.1:" + port );
		Task.Run( async () => {
			while ( true ) {
				HttpListenerContext context = await server.GetContextAsync();
				string path = context.Request.Url.AbsolutePath;
				lock ( requested ) requested.Add( path );
				// Each response is made on its own task, so a body that blocks, as in the stall
				// test, does not hold up the accept loop.
				_ = Task.Run( () => {
					byte[] bytes = body( path );
					if ( bytes == null ) {
						context.Response.StatusCode = 404;
					} else {
						context.Response.OutputStream.Write( bytes );
					}
					context.Response.Close();
				} );
			}
		} );
		return server;
	}
}
