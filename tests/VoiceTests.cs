/*
 * Checks the voice manager through the stub engine: each test places the voice bundle in a fresh
 * data folder, builds the manager with chosen int settings, starts it, then calls play methods and
 * reads which clip the AudioSource stub played last. Waits are measured in quarter-second frames
 * of engine time, and some tests swap Utils.assetBundleVfx for a small bundle naming only chosen
 * clips.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class VoiceTests : SceneTest {
	
	VoiceManager voice;
	
	public VoiceTests() {
		PlaceVoiceBundle();
	}
	
	// The scene's VoiceManager after its first two frames: Start, then the bundle loaded.
	VoiceManager Started( params string[] settings ) {
		voice = Program.BuildVoiceManager( settings );
		Host.Frame( 0 );
		// A coroutine started by Start cannot resume in that same frame, since a routine is due
		// only in a frame later than its last step, so one frame is not enough.
		Host.Frame( 0 );
		return voice;
	}
	
	// The clip that the call plays, or null.
	string Played( Action call ) {
		// Cleared first so a clip from an earlier call is not taken for this one.
		voice.audio.lastPlayed = null;
		call();
		return voice.audio.lastPlayed ? voice.audio.lastPlayed.name : null;
	}
	
	// A bundle that holds only these clips, in place of the loaded one.
	AssetBundle Bundle( string names ) {
		string path = Path.Combine( Application.persistentDataPath, "other.assetbundle" );
		// The stub bundle reads this text as one clip name a line, and a file URL is done in the
		// WWW constructor, so assetBundle can be read at once.
		File.WriteAllText( path, names );
		return new WWW( "file://" + path ).assetBundle;
	}
	
	/// <summary>
	/// For example, split screen with only PP_Character=1 leaves player two unchosen, so voice
	/// stays on, and survival mode reads the PPS_ keys, so PP_Character=1 alone keeps it on there.
	/// </summary>
	[Theory]
	[InlineData( true )]
	[InlineData( false, "PP_Character=1" )]
	[InlineData( true, "PP_Split_Screen=1", "PP_Character=1" )]
	[InlineData( false, "PP_Network_COOP=1", "PP_Character=1", "PP_Character_P2=2" )]
	[InlineData( true, "PPS_Survival_Mode=1", "PP_Character=1" )]
	[InlineData( false, "PPS_Survival_Mode=1", "PPS_Character=2" )]
	[InlineData( true, "PPS_Survival_Mode=1", "PP_Split_Screen=1", "PPS_Character_P2=1", "PP_Character=1", "PP_Character_P2=1" )]
	[InlineData( false, "PPS_Survival_Mode=1", "PP_Split_Screen=1", "PPS_Character=1", "PPS_Character_P2=1" )]
	public void StartTurnsVoiceOffForAnotherCharacterThanTheFirstOnlyWhenEveryPlayerChoseOne( bool on, params string[] settings ) {
		Started( settings );
		Assert.Equal( on ? "vfx_oh_yeah" : null, Played( () => voice.PlayFixedAction( VfxFixedEvents.vfx_oh_yeah ) ) );
	}
	
	[Fact]
	public void StartLoadsTheBundleAndKeepsTheClearLinesWhenAsked() {
		Started();
		Assert.Equal( "vfx_did_i_just_save_the_day", Played( voice.PlayLevelClear ) );
		Advance( 4 );
		Assert.Equal( "vfx_clear", Played( voice.PlayAreaClear ) );
		
		// Host.Reset leaves Utils.assetBundleVfx loaded, so this second manager starts with the
		// bundle in place and is still expected to have the clear lines.
		Host.Reset();
		Started();
		Assert.Equal( "vfx_did_i_just_save_the_day", Played( voice.PlayLevelClear ) );
		
		Host.Reset();
		Utils.assetBundleVfx = null;
		voice = Program.BuildVoiceManager( new string[0] );
		voice.loadLevelClearSounds = false;
		Advance( 1 );
		Assert.True( Utils.assetBundleVfx );
		Assert.Null( Played( voice.PlayLevelClear ) );
		Assert.Null( Played( voice.PlayAreaClear ) );
	}
	
	[Fact]
	public void AFixedLinePlaysForTheFirstCharacterWithVoiceOnAndBlocksTheNextFor4Seconds() {
		Started();
		Assert.Null( Played( () => voice.PlayFixedAction( VfxFixedEvents.vfx_sweet, 1 ) ) );
		Assert.Equal( "vfx_sweet", Played( () => voice.PlayFixedAction( VfxFixedEvents.vfx_sweet, 0 ) ) );
		// Quarter frames reach 3.75 s exactly, still inside the block; the next frame reaches 4 s,
		// where the block is expected to have ended.
		Advance( 3.75f );
		Assert.Null( Played( () => voice.PlayFixedAction( VfxFixedEvents.vfx_oh_yeah ) ) );
		Advance( 0.25f );
		VoiceManager.VfxOn = false;
		Assert.Null( Played( () => voice.PlayFixedAction( VfxFixedEvents.vfx_oh_yeah ) ) );
		VoiceManager.VfxOn = true;
		Assert.Equal( "vfx_oh_yeah", Played( () => voice.PlayFixedAction( VfxFixedEvents.vfx_oh_yeah ) ) );
	}
	
	[Fact]
	public void AFixedLineWithoutItsClipStillBlocksFor4Seconds() {
		Started();
		Utils.assetBundleVfx = Bundle( "vfx_sweet" );
		// The clip vfx_oh_yeah is not in this bundle, so nothing plays, yet the next line is still
		// expected to be held off.
		Assert.Null( Played( () => voice.PlayFixedAction( VfxFixedEvents.vfx_oh_yeah ) ) );
		Assert.Null( Played( () => voice.PlayFixedAction( VfxFixedEvents.vfx_sweet ) ) );
		Advance( 4 );
		Assert.Equal( "vfx_sweet", Played( () => voice.PlayFixedAction( VfxFixedEvents.vfx_sweet ) ) );
	}
	
	[Fact]
	public void RandomLinesPlayFromTheirListsAndWait9SecondsOr4AfterADeath() {
		Started();
		// The ?? chain makes the assertion fail if any of the four calls plays a clip for
		// character 1.
		Assert.Null( Played( () => voice.PlayRandomHurt( 1 ) ) ?? Played( () => voice.PlayRandomMG( 1 ) )
			?? Played( () => voice.PlayRandomFT( 1 ) ) ?? Played( () => voice.PlayRandomDeath( 1 ) ) );
		AssetBundle loaded = Utils.assetBundleVfx;
		Utils.assetBundleVfx = Bundle( "vfx_clear" );
		Assert.Null( Played( voice.PlayRandomTaunt ) );
		Utils.assetBundleVfx = loaded;
		Assert.Equal( "vfx_say_hello_to_my_bullets", Played( () => voice.PlayRandomMG( 0 ) ) );
		Advance( 8.75f );
		Assert.Null( Played( voice.PlayRandomLaugh ) );
		Advance( 0.25f );
		Assert.StartsWith( "vfx_oh_no_", Played( () => voice.PlayRandomDeath( 0 ) ) );
		Advance( 3.75f );
		Assert.Null( Played( voice.PlayRandomRL ) );
		Advance( 0.25f );
		Assert.Contains( Played( voice.PlayRandomBomberDied ), new[] { "vfx_you_throw_like_a_girl", "vfx_crazy_bombers" } );
	}
	
	[Fact]
	public void ClearNullsSilencesAreaClearAndLevelClear() {
		Started().ClearNulls();
		Assert.Null( Played( voice.PlayAreaClear ) );
		Assert.Null( Played( voice.PlayLevelClear ) );
	}
	
	[Fact]
	public void AQueuedClipWaitsForTheCurrentLineAndASecondOneIsDropped() {
		Started().PlayRandomMG( 0 );
		voice.StartCoroutine( "QueueNPlaySound", new AudioClip { name = "first" } );
		voice.StartCoroutine( "QueueNPlaySound", new AudioClip { name = "second" } );
		Advance( 8.75f );
		Assert.Equal( "vfx_say_hello_to_my_bullets", voice.audio.lastPlayed.name );
		Advance( 1.25f );
		Assert.Equal( "first", voice.audio.lastPlayed.name );
		// Ten more seconds pass without second playing, so the second queued clip is expected to
		// be dropped rather than played late.
		Advance( 10 );
		Assert.Equal( "first", voice.audio.lastPlayed.name );
	}
	
	[Fact]
	public void InstanceIsTheScenesVoiceManager() {
		Assert.Same( Started(), VoiceManager.instance );
	}
}
