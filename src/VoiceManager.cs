/*
 * Plays spoken voice lines for the player character from a shared asset bundle, through the
 * AudioSource on this object. Start uses the saved character choices to decide whether voice is
 * allowed at all. If it is, Start loads the bundle from persistent storage or reuses one already
 * held in Utils.assetBundleVfx. Each Play method checks the global VfxOn switch, the per-instance
 * playVfx flag and a busy flag, then looks a clip up by name in the bundle, plays it and starts
 * StartVfxPlayTimer. That timer holds vfxPlayingFixed for four seconds and vfxPlaying for four or
 * nine, so random lines are spaced further apart than fixed ones.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// RequireComponent makes Unity add an AudioSource when this component is added, so the audio
/// property used by the Play methods refers to a source on this object.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class VoiceManager : MonoBehaviour
{
    /// <summary>
    /// Cached singleton reference, filled lazily by the instance getter on first access.
    /// </summary>
    private static VoiceManager s_Instance = null;
    public static VoiceManager instance
    {
        get
        {
            // The scene is searched only while the cache is null, so after one successful find
            // later calls return the cached object. When none exists the getter logs, returns
            // null, and searches again on each later access.
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(VoiceManager)) as VoiceManager;
                if (s_Instance == null)
                {
                    Debug.Log("Could not locate an VoiceManager object. You have to have exactly one VoiceManager in the scene.");
                }
            }
            return s_Instance;
        }
    }

    // VFX clips
    private bool vfxPlaying, vfxPlayingFixed, vfxQueued;
    /// <summary>
    /// Holds the clip of the most recent fixed line; each PlayFixedAction case overwrites it, and
    /// ClearNulls drops it.
    /// </summary>
    private AudioClip soundVfx_fixedEvent;
    private AudioClip soundVfx_areaClear;
    private AudioClip soundVfx_levelClear;
    private AudioClip soundVfx_randomTaunt;
    private AudioClip soundVfx_randomBossTaunt;
    private AudioClip soundVfx_randomHurt;
    private AudioClip soundVfx_randomMG;
    private AudioClip soundVfx_randomFT;
    private AudioClip soundVfx_randomRL;
    private AudioClip soundVfx_randomEnemyDied;
    private AudioClip soundVfx_randomPyroDied;
    private AudioClip soundVfx_randomBomberDied;
    private AudioClip soundVfx_randomLaugh;
    private AudioClip soundVfx_randomDeath;
    private AudioClip currentAudioClip;
    /// <summary>
    /// Global switch shared by every instance. It starts false, so all Play methods and
    /// QueueNPlaySound do nothing until it is set true; Start does not change it.
    /// </summary>
    public static bool VfxOn = false;

    /// <summary>
    /// When true, the level clear and area clear clips are pulled from the bundle once during
    /// startup and kept. PlayAreaClear and PlayLevelClear use only these kept clips and never load
    /// them on demand.
    /// </summary>
    public bool loadLevelClearSounds = true;
    /// <summary>
    /// Seconds of extra wait after a random line's four second hold before vfxPlaying clears; see
    /// StartVfxPlayTimer.
    /// </summary>
    float playSoundInterval = 5f;
    /// <summary>
    /// Fixed hold time in seconds for every line. It does not depend on the clip's real length, so
    /// the busy flags clear after four seconds whatever the clip runs for.
    /// </summary>
    float playSoundLength = 4f;
    
    /// <summary>
    /// Per-instance gate decided once in Start. Unlike VfxOn it is only ever turned off, and when
    /// it is off the bundle is not loaded.
    /// </summary>
    bool playVfx = true;

    /// <summary>
    /// Names are looked up in the bundle by LoadAudioClip, and a name absent from the bundle makes
    /// the pick return null, so that call plays nothing and starts no timer. Each list must be
    /// non-empty: Random.Range(0, 0) returns 0, and index 0 of an empty array throws.
    /// </summary>
    string[] vfxFilesRandomTaunts = new string[] {
    // taunts
        "vfx_brutal",
        "vfx_cant_get_me",
        "vfx_cant_touch_this",
        "vfx_come_get_some",
        "vfx_got_a_problem",
        "vfx_guess_you_never_surrender",
        "vfx_hell_is_coming_for_you",
        "vfx_im_a_one_man_army",
        "vfx_ive_got_moves",
        "vfx_prepare_to_meet_your_doom",
        "vfx_reveeenge",
        "vfx_theres_a_new_guy_in_town",
        "vfx_you_got_nothing_on_me",
        "vfx_you_think_im_just_a_tourist",
        "vfx_youre_gonna_need_more_people"};

    string[] vfxFilesRandomBossTaunts = new string[] {
        "vfx_i_see_youre_no_stranger_to_pain",
        "vfx_ill_show_you",
        "vfx_looks_like_diplomacy_has_failed",
        "vfx_never_interrupt_your_enemy",
        "vfx_stand_back",
        "vfx_this_might_get_messy",
        "vfx_youd_better_know_how_to_use_that",
        "vfx_your_funeral_bud"};

    string[] vfxFilesRandomHurt = new string[] {
    // hurt
        "vfx_got_a_cigar",
        "vfx_im_dieing_over_here",
        "vfx_tank_needs_fuel",
        "vfx_thats_no_way_to_treat_a_guest",
        "vfx_theyre_all_over_the_place",
        "vfx_you_aint_seen_the_last_of_me"};

    string[] vfxFilesRandomShootingMG = new string[] {
    // shooting MG
        "vfx_say_hello_to_my_bullets"};

    string[] vfxFilesRandomShootingFT = new string[] {
    // shooting FT
        "vfx_burn_them_all",
        "vfx_incinerated"};

    string[] vfxFilesRandomShootingRL = new string[] {
    // shooting RL
        "vfx_explode_on_this",
        "vfx_perfect_hit", 
        "vfx_incoming",
        "vfx_this_rocket_has_your_name_on_it"};

    string[] vfxFilesRandomEnemyDied = new string[] {
    // enemyDied
        "vfx_one_down_more_to_go",
        "vfx_i_love_those_moments",
        "vfx_im_starting_to_like_it",
        "vfx_next_time_wear_your_helmet",
        "vfx_problemo_solved",
        "vfx_thats_right_play_dead",
        "vfx_that_was_cool",
        "vfx_thats_gonna_leave_a_mark"};

    string[] vfxFilesRandomPyroDied = new string[] {
    // pyroDied 
        "vfx_you_going_down_piro_billy",
        "vfx_you_shouldnt_play_with_matches"};

    string[] vfxFilesRandomBomberDied = new string[] {
    // bomberDied 
        "vfx_you_throw_like_a_girl",
        "vfx_crazy_bombers"};
    
    string[] vfxFilesRandomLaughs = new string[] {
    // random laugh
        "vfx_laugh_1",
        "vfx_laugh_2",
        "vfx_laugh_3",
        "vfx_laugh_4"};
    
    string[] vfxFilesRandomDeaths = new string[] {
    // random deaths
        "vfx_oh_no_1",
        "vfx_oh_no_2"};

    /// <summary>
    /// Voice is turned off when the stored character is not Bob. In split-screen or network games
    /// it is turned off only when neither player chose Bob, so one player on Bob keeps it on.
    /// Survival mode reads the PPS_ keys and other modes read the PP_ keys.
    /// </summary>
    void Start () {
        // Two-player games check both players' saved choices. The GetInt default of CHARACTER_BOB
        // means a player with no saved choice counts as that character and keeps voice on.
        if ( AManager.instance.SplitScreen || Utils.IsNetworkGame){
            if ( AManager.instance.SurvivalMode){
                if (EPP.GetInt(Cnst.SURVIVAL_CHARACTER, Cnst.CHARACTER_BOB) != Cnst.CHARACTER_BOB && EPP.GetInt(Cnst.P2_SURVIVAL_CHARACTER, Cnst.CHARACTER_BOB) != Cnst.CHARACTER_BOB){
                    playVfx = false;
                }
            } else {
                if (EPP.GetInt(Cnst.CHARACTER, Cnst.CHARACTER_BOB) != Cnst.CHARACTER_BOB && EPP.GetInt(Cnst.P2_CHARACTER, Cnst.CHARACTER_BOB) != Cnst.CHARACTER_BOB){
                    playVfx = false;
                }
            }
        } else {
            // Single-player games check only the one saved choice; again, a missing key counts as
            // CHARACTER_BOB.
            if ( AManager.instance.SurvivalMode){
                if (EPP.GetInt(Cnst.SURVIVAL_CHARACTER, Cnst.CHARACTER_BOB) != Cnst.CHARACTER_BOB){
                    playVfx = false;
                }
            } else {
                if (EPP.GetInt(Cnst.CHARACTER, Cnst.CHARACTER_BOB) != Cnst.CHARACTER_BOB){
                    playVfx = false;
                }
            }
        }
        
        // Skipping the load leaves the bundle and the clear clips untouched, but every Play method
        // also checks playVfx, so nothing plays anyway.
        if (playVfx){
            LoadVfxFromAssetBundle();
        }
    }

    /// <summary>
    /// Loads only when the bundle file exists and the shared Utils.assetBundleVfx is still null. A
    /// bundle loaded earlier is reused rather than loaded twice, and the clear clips are kept from it.
    /// </summary>
    private void LoadVfxFromAssetBundle(){
        // check for patch
        if (System.IO.File.Exists(Application.persistentDataPath + "/vfx.assetbundle")
            && Utils.assetBundleVfx == null
            )
        {
            // Started by name so that its single string argument reaches LoadLocalBundle. In this
            // branch the clear clips are fetched in the coroutine after the download finishes, not
            // here.
            StartCoroutine(
                "LoadLocalBundle",
                "file://" + Application.persistentDataPath + "/vfx.assetbundle"
            );
        }
        else if (loadLevelClearSounds){
            // Reached when no patch file exists or a bundle is already held. With a held bundle
            // both clips load from it at once; with none, LoadAudioClip returns null for both and
            // the clear lines stay silent.
            soundVfx_levelClear = LoadAudioClip("vfx_did_i_just_save_the_day");
            soundVfx_areaClear = LoadAudioClip("vfx_clear");
        }
    }

    /// <summary>
    /// Yields until the WWW request completes. A Play call made before then finds no bundle and
    /// plays nothing.
    /// </summary>
    IEnumerator LoadLocalBundle(string fPath)
    {
        WWW www = new WWW(fPath);
        yield return www;
        // On an error nothing is stored, so the shared bundle stays null and every LoadAudioClip
        // returns null. The next instance to Start will try the file again, since the shared
        // reference is still null.
        if (www.error == null)
        {
            // Stored on the shared Utils field rather than on this instance, so later
            // VoiceManagers reuse it through the else branch of LoadVfxFromAssetBundle.
            Utils.assetBundleVfx = www.assetBundle;
            if (loadLevelClearSounds){
                soundVfx_levelClear = LoadAudioClip("vfx_did_i_just_save_the_day");
                soundVfx_areaClear = LoadAudioClip("vfx_clear");
            }
        }
    }

    /// <summary>
    /// Overload that filters by character before delegating; the one-argument overload plays for
    /// any caller.
    /// </summary>
    public void PlayFixedAction(VfxFixedEvents vfxFixedEvent, int characterType)
    {
        // Only Bob has fixed lines; other characters are ignored.
        if ( characterType == Cnst.CHARACTER_BOB){
            PlayFixedAction(vfxFixedEvent);
        }
    }

    /// <summary>
    /// Returns the named clip from the shared bundle, or null when no bundle is held or the name is
    /// not in it. The implicit bool test on the Unity object is false for null, and the clip is
    /// loaded from the bundle on every call rather than cached here.
    /// </summary>
    private AudioClip LoadAudioClip(string clipName){
        if ( Utils.assetBundleVfx) {
            if ( Utils.assetBundleVfx.Contains(clipName)){
                return (AudioClip)Utils.assetBundleVfx.Load(clipName, typeof(AudioClip));
            } else {
                return null;
            }
        } else
            return null;
    }

    public void PlayFixedAction(VfxFixedEvents vfxFixedEvent)
    {
        // Fixed lines wait only on vfxPlayingFixed, which clears after the four second hold. A
        // fixed line can therefore cut in during the interval that still blocks random lines.
        if (!vfxPlayingFixed && VfxOn && playVfx)
        {
            switch (vfxFixedEvent)
            {
                case VfxFixedEvents.vfx_buy_one_get_one_free:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_buy_one_get_one_free");
                    // Unlike the random methods, each case plays and starts the timer without
                    // checking the loaded clip for null. A name missing from the bundle still sets
                    // the busy flags for the hold time.
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    // Passing false skips the interval, so both busy flags clear after the four
                    // second hold.
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_i_got_a_gun:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_i_got_a_gun");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_im_gonna_call_you_bessie:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_im_gonna_call_you_bessie");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_im_not_over_with_you:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_im_not_over_with_you");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_just_dont_chop_off_your_fingers:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_just_dont_chop_off_your_fingers");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_lets_do_it_quick:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_lets_do_it_quick");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_long_time_no_see:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_long_time_no_see");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_not_so_tough_are_you:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_not_so_tough_are_you");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_not_you_again:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_not_you_again");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_oh_yeah:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_oh_yeah");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_open_saseme:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_open_saseme");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_rollin_on_the_river:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_rollin_on_the_river");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_running_is_always_an_option:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_running_is_always_an_option");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_shoot_all_you_want:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_shoot_all_you_want");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_so_we_meet_again:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_so_we_meet_again");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_so_you_brought_reinforcements:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_so_you_brought_reinforcements");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_sweet:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_sweet");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_this_is_a_massacre:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_this_is_a_massacre");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_time_to_run:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_time_to_run");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                case VfxFixedEvents.vfx_wait_what_just_happened:
                    soundVfx_fixedEvent = LoadAudioClip("vfx_wait_what_just_happened");
                    Utils.PlaySoundClip(audio, soundVfx_fixedEvent);
                    StartCoroutine("StartVfxPlayTimer", false);
                    break;

                // An unlisted event plays nothing and starts no timer, so the busy flags are left
                // as they were.
                default:
                    break;
            } // switch
        }
    }

    public void PlayRandomBossTaunt()
    {
        // Random lines gate on vfxPlaying, which stays set through the interval. Example: a taunt
        // at 0 s blocks other random lines until 9 s, while fixed lines may play again from 4 s.
        if (!vfxPlaying && VfxOn && playVfx)
        {
            // pick a random vfx
            soundVfx_randomBossTaunt = null;
            // Random.Range with int bounds excludes the maximum. With eight boss taunts the index
            // runs from 0 to 7, so every entry can be picked.
            int vfxInd = Random.Range(0, vfxFilesRandomBossTaunts.Length);
            soundVfx_randomBossTaunt = LoadAudioClip(vfxFilesRandomBossTaunts[vfxInd]);

            // A name missing from the bundle leaves the busy flags unchanged, so another line may
            // play on the very next call.
            if (soundVfx_randomBossTaunt != null)
            {
                Utils.PlaySoundClip(audio, soundVfx_randomBossTaunt);
                StartCoroutine("StartVfxPlayTimer", true);
            }
        }
    }

    public void PlayRandomTaunt()
    {
        if (!vfxPlaying && VfxOn && playVfx)
        {
            // pick a random vfx
            soundVfx_randomTaunt = null;
            int vfxInd = Random.Range(0, vfxFilesRandomTaunts.Length);
            soundVfx_randomTaunt = LoadAudioClip(vfxFilesRandomTaunts[vfxInd]);

            if (soundVfx_randomTaunt != null)
            {
                Utils.PlaySoundClip(audio, soundVfx_randomTaunt);
                StartCoroutine("StartVfxPlayTimer", true);
            }
        }
    }

    public void PlayRandomHurt(int characterType)
    {
        // Only Bob has hurt lines.
        if (characterType != Cnst.CHARACTER_BOB){
            return;
        }
        if (!vfxPlaying && VfxOn && playVfx)
        {
            // pick a random vfx
            soundVfx_randomHurt = null;
            int vfxInd = Random.Range(0, vfxFilesRandomHurt.Length);
            soundVfx_randomHurt = LoadAudioClip(vfxFilesRandomHurt[vfxInd]);

            if (soundVfx_randomHurt != null)
            {
                Utils.PlaySoundClip(audio, soundVfx_randomHurt);
                StartCoroutine("StartVfxPlayTimer", true);
            }
        }
    }

    public void PlayRandomMG(int characterType)
    {
        // Same character filter as PlayRandomHurt. PlayRandomRL, the taunts and the kill lines
        // take no character argument and play for any caller.
        if (characterType != Cnst.CHARACTER_BOB){
            return;
        }
        if (!vfxPlaying && VfxOn && playVfx)
        {
            // pick a random vfx
            soundVfx_randomMG = null;
            // With one entry in this list the pick is always index 0.
            int vfxInd = Random.Range(0, vfxFilesRandomShootingMG.Length);
            soundVfx_randomMG = LoadAudioClip(vfxFilesRandomShootingMG[vfxInd]);

            if (soundVfx_randomMG != null)
            {
                Utils.PlaySoundClip(audio, soundVfx_randomMG);
                StartCoroutine("StartVfxPlayTimer", true);
            }
        }
    }

    public void PlayRandomFT(int characterType)
    {
        if (characterType != Cnst.CHARACTER_BOB){
            return;
        }
        if (!vfxPlaying && VfxOn && playVfx)
        {
            // pick a random vfx
            soundVfx_randomFT = null;
            int vfxInd = Random.Range(0, vfxFilesRandomShootingFT.Length);
            soundVfx_randomFT = LoadAudioClip(vfxFilesRandomShootingFT[vfxInd]);

            if (soundVfx_randomFT != null)
            {
                Utils.PlaySoundClip(audio, soundVfx_randomFT);
                StartCoroutine("StartVfxPlayTimer", true);
            }
        }
    }

    /// <summary>
    /// No character filter here; this line plays whenever the three gates allow.
    /// </summary>
    public void PlayRandomRL()
    {
        if (!vfxPlaying && VfxOn && playVfx)
        {
            // pick a random vfx
            soundVfx_randomRL = null;
            int vfxInd = Random.Range(0, vfxFilesRandomShootingRL.Length);
            soundVfx_randomRL = LoadAudioClip(vfxFilesRandomShootingRL[vfxInd]);

            if (soundVfx_randomRL != null)
            {
                Utils.PlaySoundClip(audio, soundVfx_randomRL);
                StartCoroutine("StartVfxPlayTimer", true);
            }
        }
    }

    public void PlayRandomEnemyDied()
    {
        if (!vfxPlaying && VfxOn && playVfx)
        {
            // pick a random vfx
            soundVfx_randomEnemyDied = null;
            int vfxInd = Random.Range(0, vfxFilesRandomEnemyDied.Length);
            soundVfx_randomEnemyDied = LoadAudioClip(vfxFilesRandomEnemyDied[vfxInd]);

            if (soundVfx_randomEnemyDied != null)
            {
                Utils.PlaySoundClip(audio, soundVfx_randomEnemyDied);
                StartCoroutine("StartVfxPlayTimer", true);
            }
        }
    }

    public void PlayRandomPyroDied()
    {
        if (!vfxPlaying && VfxOn && playVfx)
        {
            // pick a random vfx
            soundVfx_randomPyroDied = null;
            int vfxInd = Random.Range(0, vfxFilesRandomPyroDied.Length);
            soundVfx_randomPyroDied = LoadAudioClip(vfxFilesRandomPyroDied[vfxInd]);

            if (soundVfx_randomPyroDied != null)
            {
                Utils.PlaySoundClip(audio, soundVfx_randomPyroDied);
                StartCoroutine("StartVfxPlayTimer", true);
            }
        }
    }

    public void PlayAreaClear()
    {
        // Gated like a fixed line, not a random one. The clip must have been kept from the bundle
        // at Start with loadLevelClearSounds set, or nothing plays.
        if (!vfxPlayingFixed && VfxOn &&  playVfx && soundVfx_areaClear != null)
        {
            Utils.PlaySoundClip(audio, soundVfx_areaClear);
            StartCoroutine("StartVfxPlayTimer", true);
        }
    }

    public void PlayLevelClear()
    {
        // Same gate and kept-clip rule as PlayAreaClear. Because it passes true, random lines stay
        // blocked for nine seconds after it.
        if (!vfxPlayingFixed && VfxOn && playVfx && soundVfx_levelClear != null)
        {
            Utils.PlaySoundClip(audio, soundVfx_levelClear);
            StartCoroutine("StartVfxPlayTimer", true);
        }
    }

    public void PlayRandomBomberDied()
    {
        if (!vfxPlaying && VfxOn && playVfx)
        {
            // pick a random vfx
            soundVfx_randomBomberDied = null;
            int vfxInd = Random.Range(0, vfxFilesRandomBomberDied.Length);
            soundVfx_randomBomberDied = LoadAudioClip(vfxFilesRandomBomberDied[vfxInd]);

            if (soundVfx_randomBomberDied != null)
            {
                Utils.PlaySoundClip(audio, soundVfx_randomBomberDied);
                StartCoroutine("StartVfxPlayTimer", true);
            }
        }
    }

    public void PlayRandomLaugh()
    {
        if (!vfxPlaying && VfxOn && playVfx)
        {
            // pick a random vfx
            soundVfx_randomLaugh = null;
            int vfxInd = Random.Range(0, vfxFilesRandomLaughs.Length);
            soundVfx_randomLaugh = LoadAudioClip(vfxFilesRandomLaughs[vfxInd]);

            if (soundVfx_randomLaugh != null)
            {
                Utils.PlaySoundClip(audio, soundVfx_randomLaugh);
                StartCoroutine("StartVfxPlayTimer", true);
            }
        }
    }

    public void PlayRandomDeath(int characterType)
    {
        // Only Bob has death lines.
        if (characterType != Cnst.CHARACTER_BOB){
            return;
        }
        if (!vfxPlaying && VfxOn && playVfx)
        {
            // pick a random vfx
            soundVfx_randomDeath = null;
            int vfxInd = Random.Range(0, vfxFilesRandomDeaths.Length);
            soundVfx_randomDeath = LoadAudioClip(vfxFilesRandomDeaths[vfxInd]);

            if (soundVfx_randomDeath != null)
            {
                Utils.PlaySoundClip(audio, soundVfx_randomDeath);
                // Passes false, so unlike the other random lines, a death line frees random lines
                // after four seconds instead of nine.
                StartCoroutine("StartVfxPlayTimer", false);
            }
        }
    }

    /// <summary>
    /// Drops every cached clip reference, including area clear and level clear. Only
    /// Start keeps those two, so they stay silent afterward.
    /// </summary>
    public void ClearNulls()
    {
        soundVfx_areaClear = null;
        soundVfx_randomTaunt = null;
        soundVfx_randomBossTaunt = null;
        soundVfx_randomHurt = null;
        soundVfx_randomMG = null;
        soundVfx_randomFT = null;
        soundVfx_randomRL = null;
        soundVfx_randomEnemyDied = null;
        soundVfx_randomPyroDied = null;
        soundVfx_randomBomberDied = null;
        soundVfx_randomLaugh = null;
        soundVfx_randomDeath = null;

        soundVfx_levelClear = null;
        soundVfx_fixedEvent = null;
    }

    /// <summary>
    /// Waits for vfxPlaying to clear, then plays the given clip. Only one call can wait at a time:
    /// vfxQueued is set on entry, so a second call made while one waits returns at once and its
    /// clip is dropped.
    /// </summary>
    IEnumerator QueueNPlaySound(AudioClip audioClip)
    {
        if (!vfxQueued && VfxOn && playVfx)
        {
            vfxQueued = true;
            // Polls once a second, so the clip can start up to a second after vfxPlaying clears;
            // vfxPlayingFixed is not checked.
            while (vfxPlaying)
            {
                yield return new WaitForSeconds(1f);
            }

            // VfxOn and playVfx were checked before the wait, not after it. A clip queued while
            // voice was on still plays even if VfxOn is turned off meanwhile.
            Utils.PlaySoundClip(audio, audioClip);
            vfxQueued = false;

            StartCoroutine("StartVfxPlayTimer", false);
        }
    }

    /// <summary>
    /// Holds both busy flags for one line. Several timers can run at once, for example a fixed line
    /// started during a random line's interval. Each timer clears the flags when it ends, even if a
    /// later timer set them. Example: a random line at 0 s and the area clear line at 4 s; the
    /// first timer clears vfxPlaying at 9 s, though the second would hold it to 13 s.
    /// </summary>
    IEnumerator StartVfxPlayTimer(bool useIntervalBetweenSounds)
    {
        vfxPlaying = true;
        vfxPlayingFixed = true;

        yield return new WaitForSeconds(playSoundLength);

        // From here fixed lines, PlayAreaClear and PlayLevelClear may start again.
        vfxPlayingFixed = false;

        if (useIntervalBetweenSounds)
            yield return new WaitForSeconds(playSoundInterval);

        // From here random lines and a waiting QueueNPlaySound may continue.
        vfxPlaying = false;
    }
}
