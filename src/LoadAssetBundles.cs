/*
 * Downloads missing asset bundles at startup into persistent storage, then loads the main menu.
 * TryToDownloadAssets asks Utils how many bundles are needed, goes straight to the menu when none
 * are, and otherwise waits for the genuineness flag before starting RetrieveBundle. RetrieveBundle
 * polls each download every 0.1 s and restarts a five-second idle watchdog whenever progress
 * moves. A stall or download error shows a Retry/Later overlay, and UpdateTouch polls input while
 * it is visible: Retry hides it and starts over, Later goes to the menu.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class LoadAssetBundles : MonoBehaviour {
	
	/// <summary>
	/// Seconds with no change in progress before NetworkIdleTooLongCheck stops every download and
	/// shows the error overlay.
	/// </summary>
	private const float networkIdleTimeout = 5;

	public Collider ButtonRetry;
	public Collider ButtonLater;
	public TextMesh TextMessage;
	public TextMesh TextDownloading;
	public GameObject BackgroundMultiply;
	
	public AudioClip soundClick;
	public AudioSource audioSource;
	
	/// <summary>
	/// Progress of the current bundle, 0 to 1, kept so the next poll can tell whether the download
	/// moved.
	/// </summary>
	private float downloadProgress;
	/// <summary>
	/// Percentage of finished bundles; each finished bundle adds 100 / totalAssetBundlesToDownload,
	/// so with 4 bundles each adds 25.
	/// </summary>
	private float totalDownloadProgress;

	private string localPath = string.Empty;
	
	// Total number of asset bundles you want to download
	private int totalAssetBundlesToDownload;
	
	// Set this to the root url from where you download
	static string webPath = "http://www.downloads.example/assets/";
	
	void Start() {			
		StartCoroutine( TryToDownloadAssets() );	
	}
	
	/// <summary>
	/// The text depends on whether any connection exists; UpdateTouch keeps running only while
	/// BackgroundMultiply stays active.
	/// </summary>
	private void ShowErrorMessage() {
		if ( Utils.NetConnectionAvailable() ) {
			TextMessage.text = "Internet connectivity error\nwhen downloading additional assets\n(music, Voice FX)";
		} else {
			TextMessage.text = "Internet connection required\nto download additional assets\n(music, Voice FX)";
		}
		
		BackgroundMultiply.active = true;
		TextMessage.gameObject.active = true;
		TextDownloading.gameObject.active = false;
		
		ButtonLater.gameObject.SetActiveRecursively( true );
		ButtonRetry.gameObject.SetActiveRecursively( true );
		StartCoroutine( UpdateTouch() );
	}
	
	IEnumerator TryToDownloadAssets() {
		
		totalAssetBundlesToDownload = Utils.CheckNumberOfBundlesToDownload();
		// Reset so a retry counts percentages from 0 again.
		totalDownloadProgress = 0;
		
		yield return new WaitForSeconds( 0.3f );
		
		if ( totalAssetBundlesToDownload > 0 ) {
		
			if ( !iPhoneUtils.isApplicationGenuineAvailable ) {	// In the case that is not available right away, let it wait (1 sec) and check again
				yield return new WaitForSeconds( 1 );
			}
			
			// If the flag is still unavailable after the extra second, the connection error is
			// shown instead.
			if ( iPhoneUtils.isApplicationGenuineAvailable ) {
				if ( iPhoneUtils.isApplicationGenuine ) {
					
							StartCoroutine( RetrieveBundle( Utils.assetBundleNames, Utils.assetBundleSizes ) );	
				} else {
					TextMessage.text = "Unauthorized user!\nPlease download again from\nAndroid Market";
					BackgroundMultiply.active = true;
					TextMessage.gameObject.active = true;
					TextDownloading.gameObject.active = false;
					
					ButtonLater.gameObject.SetActiveRecursively( true );
					ButtonRetry.gameObject.SetActiveRecursively( true );
					StartCoroutine( UpdateTouch() );
				}
			} else {
				ShowErrorMessage();
			}
		} else {
			Application.LoadLevel( Cnst.LEVEL_MAIN_MENU );
		}
	}
	
	IEnumerator UpdateTouch() {
		while( BackgroundMultiply.active ) {
			InputGUI.CheckForInputActivity(Camera.main);	// checking for input activity in the Menu camera
			
			if( InputGUI.inputActivity ) {
				Collider hitCollider = InputGUI.hitCollider;
				
				if( ButtonRetry == hitCollider ) {
						Utils.PlaySoundClip( audioSource, soundClick );
						// Waits one frame so the click sound starts before the overlay is hidden
						// or the scene changes.
						yield return null;
						
						BackgroundMultiply.active = false;
						TextMessage.gameObject.active = false;
						ButtonLater.gameObject.SetActiveRecursively( false );
						ButtonRetry.gameObject.SetActiveRecursively( false );
						// Hiding BackgroundMultiply ends this loop on its next check while the new
						// attempt runs.
						StartCoroutine( TryToDownloadAssets() );
				} else if( ButtonLater == hitCollider ) {
						Utils.PlaySoundClip( audioSource, soundClick );
						yield return null;
						Application.LoadLevel( Cnst.LEVEL_MAIN_MENU );
				}
					
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Started and stopped by name so RetrieveBundle can cancel and restart it; it fires only after
	/// networkIdleTimeout seconds without a restart.
	/// </summary>
	IEnumerator NetworkIdleTooLongCheck() {
		yield return new WaitForSeconds( networkIdleTimeout );
		StopAllCoroutines();	// RetrieveBundle is started by its IEnumerator, which a name can't stop
		ShowErrorMessage();
	}
	
	IEnumerator RetrieveBundle( string[] assetBundleNames, long[] assetBundleSizes ) {
		
		int i = 0;
		bool noError = true;
		while( i < assetBundleNames.Length ) {
			// Bundles already on disk with the expected size are skipped, but i still advances.
			if( !Utils.BundleAlreadyDownloaded( assetBundleNames[i], assetBundleSizes[i] ) ) {
				StopCoroutine( "NetworkIdleTooLongCheck" );
				StartCoroutine( "NetworkIdleTooLongCheck" );
				// Create the wwww object to download
				WWW www = new WWW( webPath + assetBundleNames[i] + ".assetbundle" );
			
				// check if the downloading is done
				while ( !www.isDone) {
					if ( www.error == null ) {
						if ( downloadProgress != www.progress ) {	// If progressing restart to wait for timeout, else it'll be out
							StopCoroutine( "NetworkIdleTooLongCheck" );
							StartCoroutine( "NetworkIdleTooLongCheck" );
						}
						
						downloadProgress = www.progress;
						// Example with 4 bundles, 1 finished (25) and the current one at 0.5: 25 +
						// 50 / 4 = 37.5, shown as 37%.
						float currentProgress = Mathf.Clamp( totalDownloadProgress + ( downloadProgress * 100f / totalAssetBundlesToDownload ), 0, 100 );
						TextDownloading.gameObject.active = true;
						TextDownloading.text = "Downloading " + assetBundleNames[i] + ": " + (int)currentProgress + "%";
					}
					yield return new WaitForSeconds(0.1f);
				}
				
				StopCoroutine( "NetworkIdleTooLongCheck" );
				
				// Error handling
				if ( www.error == null) {
					totalDownloadProgress += 100f / totalAssetBundlesToDownload;
					// Keeps only the text after the last '/', the bundle name plus ".assetbundle",
					// as the local file name.
					string[] name = ( webPath + assetBundleNames[i] + ".assetbundle" ).Split( '/' );
					localPath = name[ name.Length - 1];

					// On a size mismatch nothing is saved; only the size is logged.
					if( www.bytes.Length == assetBundleSizes[i] ) {	// Check the file is the right size
						SaveBytesAsFile( Application.persistentDataPath + "/" + localPath, www.bytes );
					} else {
						print( "Tried to save:  " + localPath + " of size ::  " + www.bytes.Length );
					}
				} else {
					print( www.error );
					noError = false;
					ShowErrorMessage( );
					// Stops the remaining bundles; noError stays false so the scene is not loaded
					// and the overlay remains.
					break;
				}
			}
			i++;
		}
		yield return null;
		if ( noError ) {
			Application.LoadLevel( Cnst.LEVEL_MAIN_MENU );
		}
	}
	
	void SaveBytesAsFile( string fPath, byte[] arr) {
		print( "Saving to:  " + fPath +"  ::  " + arr.Length );
		// Creates the file or overwrites an existing one with the whole array.
		File.WriteAllBytes( fPath, arr );
	}
}
